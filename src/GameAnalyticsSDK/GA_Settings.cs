using UnityEngine;

namespace GameAnalyticsSDK
{
    #region enums

    public enum GAResourceFlowType
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The sender is the source of the value. Use this when supplying players with the resource.
        /// </summary>
        Source,

        /// <summary>
        /// The receiver of the resource is the target of the value. Use when players perform
        /// a purchase and spend the resource currency.
        /// </summary>
        Sink
    }
    
    public enum GAErrorSeverity
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Debug information
        /// </summary>
        Debug,

        /// <summary>
        /// Info information
        /// </summary>
        Info,

        /// <summary>
        /// Errors that are not fatal to stop the game
        /// qualify for this severity
        /// </summary>
        Warning,

        /// <summary>
        /// Errors that you do not expect are categorized
        /// under this severity
        /// </summary>
        Error,

        /// <summary>
        /// Serious errors are treated as critical
        /// </summary>
        Critical
    }

    public enum GAProgressionStatus
    {
        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined,

        /// <summary>
        /// Start
        /// </summary>
        Start,

        /// <summary>
        /// Complete
        /// </summary>
        Complete,

        /// <summary>
        /// Fail
        /// </summary>
        Fail
    }

    /// <summary>
    /// Gender description.
    /// </summary>
    public enum GAGender
    {
            /// <summary>
            /// Undefined.
            /// </summary>
            Undefined = 0,

            /// <summary>
            /// Male.
            /// </summary>
            male,

            /// <summary>
            /// Female.
            /// </summary>
            female
    }

    #endregion
}
