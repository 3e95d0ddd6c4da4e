// Stand-in for the common models of the iOS and Android native plug-ins (SA.Common): the result that the
// store and iCloud stand-ins answer with. SA.Common.Pattern is only named in using lines.
namespace SA.Common.Models
{
    public class Error
    {
        public Error(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; private set; }
        public string Message { get; private set; }
    }

    public class Result
    {
        public Result()
        {
        }

        public Result(Error error)
        {
            Error = error;
        }

        public Error Error { get; private set; }
        public bool IsSucceeded { get { return Error == null; } }
    }
}

namespace SA.Common.Pattern
{
    // The scripts name this namespace in using lines and use nothing from it.
    internal static class NamespaceHolder
    {
    }
}
