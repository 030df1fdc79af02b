// Stand-in for the result and error types of the Android Native plug-in (SA.Foundation.Templates):
// a result succeeds unless it carries an error.
namespace SA.Foundation.Templates
{
    public class SA_Error
    {
        private readonly int Code;
        private readonly string Message;

        public SA_Error(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public string FullMessage { get { return Code + "::" + Message; } }
    }

    public class SA_Result
    {
        public SA_Error Error;

        public SA_Result() { }

        public SA_Result(SA_Error error)
        {
            Error = error;
        }

        public bool IsSucceeded { get { return Error == null; } }
    }
}
