/*
 * CalandarChanges is a bit set, so All combines MaxMin, StartDate and StartDay as 1 | 2 | 4 = 7.
 */
using System;

namespace pelriTia.MobileApp.Helpers.CustomCalendar
{
   public enum DateTypeEnum { Normal, Month, Year }
    [Flags]
   public enum CalandarChanges { MaxMin = 1, StartDate = 2 , StartDay = 4 , All = MaxMin | StartDate | StartDay}
}
