/*
 * A student entry for a pick list with an id, a display name and a birthday notification message;
 * each setter raises change events only when the value changes.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableStudentPickListItem : BindableViewBase
    {
        string _itemId;
        public string ItemId
        {
            get => _itemId;
            set => this.RaiseAndSetIfChanged(ref _itemId, value);
        }

        string _itemName;
        public string ItemName
        {
            get => _itemName;
            set => this.RaiseAndSetIfChanged(ref _itemName, value);
        }

        /// <summary>
        /// Holds whatever message text the caller assigns; nothing here builds it from a birthday.
        /// </summary>
        string _birthdayNotficationMessage;
        public string BirthdayNotficationMessage
        {
            get => _birthdayNotficationMessage;
            set => this.RaiseAndSetIfChanged(ref _birthdayNotficationMessage, value);
        }
    }
}
