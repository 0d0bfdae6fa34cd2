/*
 * Drives a chain of birthday popups for students. The OK command closes the open BirthdayPopup
 * page and finds the student in AppSettings.Current.StudentList whose ItemId matches the form
 * passed as the command parameter. If the next student in that list has a birthday message, it
 * pushes a new popup bound to a fresh form for that student. Each OK tap therefore moves one
 * position through the list.
 */
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.Popup
{
    public class BirthdayPopupForm : ViewModelBase
    {
        #region Command(s)

        public ICommand OkClickCommand { get; set; }
        #endregion Command(s)


        #region Variable(s)

        private string _title;
        private string _message;
        private string _studentName;
        private string _itemId;

        #endregion Variable(s)

        #region Public Properties

        public string Title
        {
            get => _title;
            set => this.RaiseAndSetIfChanged(ref _title, value);
        }

        public string Message
        {
            get => _message;
            set => this.RaiseAndSetIfChanged(ref _message, value);
        }


        public string StudentName
        {
            get => _studentName;
            set => this.RaiseAndSetIfChanged(ref _studentName, value);
        }

        public string ItemId
        {
            get => _itemId;
            set => this.RaiseAndSetIfChanged(ref _itemId, value);
        }


        #endregion Public Properties


        #region Constructor(s)

        public BirthdayPopupForm(IScreen hostscreen = null) : base(hostscreen)
        {
            OkClickCommand = new Command(OkClickedMethod);
        }
        #endregion Constructor(s)

        #region Private Method(s)

        /// <summary>
        /// Expects the command parameter to be the BirthdayPopupForm of the popup being closed,
        /// because its ItemId locates the current student. With three students and the current one
        /// at index 1, index + 1 = 2 is below Count 3, so student 2 is offered. At index 2 the
        /// check 3 &lt; 3 fails and the chain ends. The chain also ends at the first next student
        /// with an empty message, even if later students have messages.
        /// </summary>
        private async void OkClickedMethod(object obj)
        {
            var birthdayPopup = obj as BirthdayPopupForm;
            // Only the first BirthdayPopup found on the popup stack is removed.
            if (PopupNavigation.Instance.PopupStack.Any(x => x.GetType() == typeof(Views.PopUpViews.BirthdayPopup)))
            {
                var page = PopupNavigation.Instance.PopupStack.FirstOrDefault(x => x.GetType() == typeof(Views.PopUpViews.BirthdayPopup));
                await PopupNavigation.Instance.RemovePageAsync(page);
            }


            var currentItem = AppSettings.Current.StudentList.FirstOrDefault(x => x.ItemId == birthdayPopup.ItemId);
            if (currentItem != null)
            {
                int index = AppSettings.Current.StudentList.IndexOf(currentItem);
                if (index + 1 < AppSettings.Current.StudentList.Count)
                {
                    var nextItem = AppSettings.Current.StudentList[index + 1];
                    if (!string.IsNullOrEmpty(nextItem.BirthdayNotficationMessage))
                    {
                        var bdayForm = new BirthdayPopupForm();
                        bdayForm.Message = nextItem.BirthdayNotficationMessage;
                        bdayForm.StudentName = nextItem.ItemName;
                        bdayForm.ItemId = nextItem.ItemId;
                        bdayForm.Title = TextResource.BirthdayPopupTitle;
                        await PopupNavigation.Instance.PushAsync(new Views.PopUpViews.BirthdayPopup(bdayForm), true);
                    }
                }
            }

        }
        #endregion Private Method(s)
    }
}
