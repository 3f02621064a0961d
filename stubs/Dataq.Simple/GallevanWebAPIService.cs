// Stands in for the Gallevan web-API service's client (a host: the service that runs scheduled report tasks), under the
// namespace TaskScheduler names. There is no such service here: every call answers "Failed" and nothing is scheduled.
namespace Dataq.Simple
{
    public interface IMsg
    {
        string Status { get; }

        string Message { get; }
    }

    public enum ProgramsCollection
    {
        Scheduler
    }

    public static class GallevanWebAPIService
    {
        private class Msg : IMsg
        {
            public string Status { get; set; }

            public string Message { get; set; }
        }

        /// <summary>Asks the service to run doAction on a task when checkAction finds it; always refused here.</summary>
        public static IMsg IfTaskExistsDo(object client, ProgramsCollection checkProgram, string checkAction, int checkArgument1, int checkArgument2, string checkName,
            ProgramsCollection doProgram, string doAction, string name, string description)
        {
            return new Msg { Status = "Failed", Message = "The Gallevan web-API service is not available." };
        }

        public static void EvaluateConvertMessage(IMsg response, out string status, out string message)
        {
            status = response?.Status;
            message = response?.Message;
        }
    }
}
