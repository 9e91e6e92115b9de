// Stand-in for the DTM framework's uDTM.Common, uDTM.Core2, uDTM.DataTypes and uDTMBase.Common
// assemblies, which an FDT frame application loads with the DTM. Only the members that the DTM UI
// and the other stand-ins use.
using System;
using System.Diagnostics;

namespace uDTM.Common
{
    /// <summary>
    /// The logger that the DTM framework hands to the DTM UI.
    /// </summary>
    public interface ILogger
    {
        void Info(string message);

        void Error(string message);

        void Exception(string message, Exception exception);
    }

    /// <summary>
    /// Writes each log line to the trace listeners.
    /// </summary>
    public class TraceLogger : ILogger
    {
        public void Info(string message)
        {
            Trace.WriteLine("INFO " + message);
        }

        public void Error(string message)
        {
            Trace.WriteLine("ERROR " + message);
        }

        public void Exception(string message, Exception exception)
        {
            Trace.WriteLine("ERROR " + message + Environment.NewLine + exception);
        }
    }
}

namespace uDTM.Core2
{
    /// <summary>
    /// The DTM framework's connection to the DTM UI.
    /// </summary>
    public interface IUDtmUIConnector2
    {
        /// <summary>
        /// Returns the package instance as data contract XML of uFdiDtm.Common.PackageInfo.
        /// </summary>
        string GetPackageInstanceInfo();
    }
}

namespace uDTM.DataTypes
{
    /// <summary>
    /// The states of the DTM state machine.
    /// </summary>
    public enum DTMState
    {
        DEFAULT,
        CONFIGURED,
        PARAMETRIZED,
        INIT_REQUESTED,
        INIT_WAITED,
        ONLINE_PREPARATION,
        QUERY_ONLINE_PREPARATION,
        REQ_CONNECT,
        CONNECTED,
        REQ_DISCONNECT
    }

    /// <summary>
    /// The states of the DTM's instance data set.
    /// </summary>
    public static class DtmDataState
    {
        public const string AllDataLoaded = "allDataLoaded";
    }
}

namespace uDTMBase.Common
{
    using uDTM.DataTypes;

    /// <summary>
    /// What the DTM framework knows of the DTM instance and its user.
    /// </summary>
    public class DtmInfo
    {
        /// <summary>
        /// The numeric culture id of the user's language, such as "1031".
        /// </summary>
        public string LanguageID { get; set; }

        public string AppDataPath { get; set; }

        public string VendorName { get; set; }

        public DateTime Date { get; set; }

        public string Name { get; set; }

        public string Descriptor { get; set; }

        public DTMState StateMachine { get; set; }

        public string DtmDataState { get; set; }

        public UserInfo UserInfo { get; set; }
    }

    public class UserInfo
    {
        public FDTUserInformation FDTUserInformation { get; set; }
    }

    public class FDTUserInformation
    {
        public FDTUserLevel UserLevel { get; set; }
    }

    /// <summary>
    /// The FDT user levels, named as the frame names them.
    /// </summary>
    public enum FDTUserLevel
    {
        observer,
        @operator,
        maintenance,
        planningEngineer,
        Administrator
    }
}
