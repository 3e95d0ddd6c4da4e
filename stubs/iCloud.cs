// Stand-in for the iCloud key-value store of the iOS native plug-in (SA.IOSNative.iCloud). No cloud is
// reached: the values are kept in a file of its own, storePath, outside the game's data folder, so that a
// new data folder still finds them, as a reinstalled game finds its cloud. Each handler that subscribes
// to OnCloudInitAction is answered on a later frame (failed while isAvailable is off, a test's own
// switch); each request is answered on a later frame with the stored value, or empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SA.Common.Models;
using UnityEngine;

namespace SA.IOSNative.iCloud
{
    public class iCloudData
    {
        public iCloudData(string key, float? value)
        {
            this.key = key;
            IsEmpty = !value.HasValue;
            floatValue = value ?? 0f;
        }

        public string key { get; private set; }
        public float floatValue { get; private set; }
        public bool IsEmpty { get; private set; }
    }

    public class iCloudManager
    {
        public static string storePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "icloud-standin", "keyvalue.txt");
        public static bool isAvailable = true;

        private static iCloudManager instance;

        public static event Action<iCloudData> OnCloudDataReceivedAction;

        public static event Action<Result> OnCloudInitAction
        {
            add
            {
                EngineLoop.Later(() => value(isAvailable ? new Result() : new Result(new Error(1, "iCloud is not available"))));
            }
            // Each subscriber is answered once, on the frame after it subscribes: nothing to keep.
            remove { }
        }

        public static iCloudManager Instance
        {
            get { return instance ?? (instance = new iCloudManager()); }
        }

        private readonly Dictionary<string, float> values = Read();

        public void setFloat(string key, float val)
        {
            values[key] = val;
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            File.WriteAllLines(storePath, values.Select(v => v.Key + "=" + v.Value.ToString(CultureInfo.InvariantCulture)));
        }

        public void requestDataForKey(string key)
        {
            EngineLoop.Later(() =>
            {
                float value;
                iCloudData data = new iCloudData(key, values.TryGetValue(key, out value) ? value : (float?)null);
                if (OnCloudDataReceivedAction != null) OnCloudDataReceivedAction(data);
            });
        }

        private static Dictionary<string, float> Read()
        {
            if (!File.Exists(storePath)) return new Dictionary<string, float>();
            return File.ReadAllLines(storePath).Select(line => line.Split('='))
                .ToDictionary(pair => pair[0], pair => float.Parse(pair[1], CultureInfo.InvariantCulture));
        }

        internal static void Reset()
        {
            instance = null;
            isAvailable = true;
            OnCloudDataReceivedAction = null;
        }
    }
}
