using System;
using System.Collections.Generic;

namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// Base for a model used to request values in a "GetValues" type operation.
    /// </summary>
    public abstract class ValueRequestModel
    {
        /// <summary>
        /// Specifies which scopes should be returned. Must be valid scopes registered in Struct.
        /// </summary>
        public List<string> Scopes { get; set; }
        /// <summary>
        /// Specifies which alias' should be returned. When values have been generated using the alias' that are 
        /// specified in some manner it will override the "Scopes" property.
        /// </summary>
        public List<string> Aliases { get; set; }
        /// <summary>
        /// Specifies which attribute uids should be returned. When values have been generated using the uids that 
        /// are specified in some manner it will override the "Scopes" and "Aliases" property.
        /// </summary>
        public List<Guid> Uids { get; set; }
        /// <summary>
        /// Restricts the returned values to these culture codes.
        /// </summary>
        public List<string> LimitToCultureCodes { get; set; }
        /// <summary>
        /// Restricts the returned values to these segments.
        /// </summary>
        public List<string> LimitToSegments { get; set; }
        /// <summary>
        /// Specifies if only vales with a referce to the GlobalList are to be returned or not.
        /// </summary>
        public bool GlobalListValueReferencesOnly { get; set; }
        /// <summary>
        /// To get values that has changed since a given timestamp speficy "FromTimestamp". What valeus should be returned when FromTimestamp is set is controlled
        /// by "IncludeValues" property.
        /// </summary>
        public DateTimeOffset? FromTimestamp { get; set; }
        /// <summary>
        /// Default: "All"
        /// Changed Values Only: When supplying "FromTimestamp" this mode forces the response to only return values that have been changed since 
        /// the supplied timestamp.
        /// Unchanged Values Only: Return values that has not been changed since the supplied timestamp.
        /// </summary>
        public ValueIncludeMode? IncludeValues { get; set; } = ValueIncludeMode.All;
    }
}
