/*
 * Both dates are formatted for display with the same pattern from TextResource.DateFormatKey3, so
 * changing that resource changes both; points are a whole number.
 */
using System;
using pelriTia.MobileApp;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>One conduct record of a child, with the action the school took.</summary>
    public class StudentConductView
    {
        public string ConductNatureName { get; set; }
        public string ConductImageType { get; set; }
        public DateTime IncidentDate { get; set; }
        public int Points { get; set; }
        public string ReportedBy { get; set; }
        public string ConductComment { get; set; }
        public DateTime? ActionTakenDateTime { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// Always formatted, since IncidentDate is not nullable.
        /// </summary>
        public string FormattedIncidentDate => IncidentDate.ToString(TextResource.DateFormatKey3);
        /// <summary>
        /// Null when no action date is set.
        /// </summary>
        public string FormattedActionTakenDateTime => ActionTakenDateTime?.ToString(TextResource.DateFormatKey3);
    }
}
