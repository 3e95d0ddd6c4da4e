/*
 * Produces a repeating schedule of bonus types. Start registers the instance as
 * Collector.BonusComponent and calls Generate, which fills six markers. Each marker gets a type
 * from 0 to 2 and an interval from minInterval to maxInterval - 1. Evaluate returns -1 until the
 * current marker's interval is reached, then returns that marker's type and moves on, wrapping
 * after the sixth. Neighbouring types always differ, and PostProcess makes the last and first
 * differ as well, so the wrap-around also changes type.
 */
using System;
using UnityEngine;

public class BonusService : MonoBehaviour
{
    [Serializable]
    public class BonusMarker
    {
        public int type;
        public int interval;
    }

    public int minInterval;
    public int maxInterval;
    /// <summary>
    /// Evaluate wraps index at this count, and Init creates exactly this many markers.
    /// </summary>
    public const int MAX_GENERATED_SEQUENCES = 6;

    public BonusMarker[] sequence;
    /// <summary>
    /// iterator counts Evaluate calls since the last marker fired, and index selects the current
    /// marker.
    /// </summary>
    int iterator = 0;
    int index = 0;

	void Start () {
        Collector.BonusComponent = this;

        Generate();

	}

    /// <summary>
    /// iterator is incremented before the comparison. With interval 3, the first two calls return
    /// -1 and the third returns the type and resets iterator. An interval of 0 or 1 fires on the
    /// first call.
    /// </summary>
    public int Evaluate()
    {
        iterator++;

        int result = -1;

        if(iterator >= sequence[index].interval )
        {
            result = sequence[index].type;
            iterator = 0;
            index++;

            if(index >= MAX_GENERATED_SEQUENCES)
            {
                index = 0;
            }
        }

        return result;
    }


    public void Generate()
    {
        Init();
        GenerateSequences();
        ReadSequence();
    }

    void Init()
    {
        sequence = new BonusMarker[MAX_GENERATED_SEQUENCES];
        iterator = 0;
        index = 0;
    }

    void ReadSequence()
    {
    }

    public void GenerateSequences()
    {
        int lastgenerated = -1;

        for (int i = 0; i < MAX_GENERATED_SEQUENCES; i++)
        {
            sequence[i] = new BonusMarker();
            sequence[i].type = GenerateUniqType(lastgenerated, 3);
            lastgenerated = sequence[i].type;
            // Random.Range with ints excludes the upper bound, so maxInterval itself is never
            // drawn.
            sequence[i].interval = UnityEngine.Random.Range(minInterval, maxInterval);
        }

        PostProcess(3);
    }


    /// <summary>
    /// Returns a value in 0..amount-1 that never equals forbidden. A clash steps up by one and
    /// wraps: with amount 3 and forbidden 2, a draw of 2 becomes 3 and then 0.
    /// </summary>
    int GenerateUniqType(int forbidden, int amount)
    {
        int random = UnityEngine.Random.Range(0, amount);

        if (random == forbidden)
        {
            random++;
        }

        if (random >= amount)
        {
            random = 0;
        }

        return random;
    }


    /// <summary>
    /// Moves the last type off the first, then off its neighbour. Example: first 0, last 0,
    /// previous 1 gives last 1, which clashes with previous, so it becomes 2. With three types this
    /// always ends unlike both.
    /// </summary>
    void PostProcess(int amount)
    {
        int last = MAX_GENERATED_SEQUENCES - 1;

        if (sequence[last].type == sequence[0].type)
        {
            sequence[last].type = sequence[last].type + 1;

            if (sequence[last].type >= amount)
            {
                sequence[last].type = 0;
            }

            if (sequence[last].type == sequence[last - 1].type)
            {
                sequence[last].type = sequence[last].type + 1;
            }

            if (sequence[last].type >= amount)
            {
                sequence[last].type = 0;
            }
        }
    }
}
