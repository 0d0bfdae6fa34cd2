/*
 * Builds the cancellation notice for a deleted agenda entry by filling
 * TextResource.AgendaCancellationText with who deleted it and when. It accepts either a
 * BindableAgendaView or a BindableAgendaWeeklyGroupView and applies the same rule to both. Any
 * other value, or null, gives an empty string.
 */
using System;
using System.Globalization;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class AgendaCancellationTextConverter : IValueConverter
    {
        /// <summary>
        /// The date argument uses a null-conditional call, so an entry with no DeletedDate still
        /// formats, with that placeholder left blank instead of throwing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string returnVal = string.Empty;
            if (value != null)
            {
                var selectedAgenda = value as BindableAgendaView;
                if (selectedAgenda != null)
                {
                    // When DeletedBy matches the current user's UserRefId, the literal "You" takes
                    // the place of the teacher name in the first placeholder.
                    if (selectedAgenda.DeletedBy != AppSettings.Current.UserRefId)
                        returnVal = string.Format(TextResource.AgendaCancellationText, selectedAgenda.DeletedByTeacherName, selectedAgenda.DeletedDate?.ToString(TextResource.DateFormatKey3));
                    else
                        returnVal = string.Format(TextResource.AgendaCancellationText, "You", selectedAgenda.DeletedDate?.ToString(TextResource.DateFormatKey3));
                }
                else
                {
                    // This branch is reached only when the value is not a BindableAgendaView, so
                    // the weekly group view is tried second.
                    var selectedWeekley = value as BindableAgendaWeeklyGroupView;
                    if (selectedWeekley != null)
                    {
                        if (selectedWeekley.DeletedBy != AppSettings.Current.UserRefId)
                            returnVal = string.Format(TextResource.AgendaCancellationText, selectedWeekley.DeletedByTeacherName, selectedWeekley.DeletedDate?.ToString(TextResource.DateFormatKey3));
                        else
                            returnVal = string.Format(TextResource.AgendaCancellationText, "You", selectedWeekley.DeletedDate?.ToString(TextResource.DateFormatKey3));
                    }
                }
                return returnVal;
            }
            return returnVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }

}
