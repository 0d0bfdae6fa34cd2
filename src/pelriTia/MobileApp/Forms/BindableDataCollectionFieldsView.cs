/*
 * Holds one form field's definition, answer and picked files for a bound form page. Every property
 * goes through RaiseAndSetIfChanged, so the page hears of a value only when a setter receives
 * something different from the stored one. The answer is kept as text in FieldValue whatever the
 * field type; the choices live in SelectAnswerList and the picked files in AttachmentList.
 */
using System.Collections.Generic;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A form field as the page shows it, with the files picked for a file or image field; an empty
    /// required one is marked by its card colour.</summary>
    public class BindableDataCollectionFieldsView : BindableViewBase
    {
        int _fieldId;
        public int FieldId
        {
            get => _fieldId;
            set => this.RaiseAndSetIfChanged(ref _fieldId, value);
        }

        string _fieldTitle;
        public string FieldTitle
        {
            get => _fieldTitle;
            set => this.RaiseAndSetIfChanged(ref _fieldTitle, value);
        }

        int _fieldTypeId;
        public int FieldTypeId
        {
            get => _fieldTypeId;
            set => this.RaiseAndSetIfChanged(ref _fieldTypeId, value);
        }

        bool _isRequired;
        public bool IsRequired
        {
            get => _isRequired;
            set => this.RaiseAndSetIfChanged(ref _isRequired, value);
        }

        string _fieldValue;
        public string FieldValue
        {
            get => _fieldValue;
            set => this.RaiseAndSetIfChanged(ref _fieldValue, value);
        }

        /// <summary>
        /// Has no initializer, so it stays null until a caller supplies the choices.
        /// </summary>
        List<string> _selectAnswerList;
        public List<string> SelectAnswerList
        {
            get => _selectAnswerList;
            set => this.RaiseAndSetIfChanged(ref _selectAnswerList, value);
        }

        /// <summary>
        /// Starts empty rather than null; items added in place raise no notice, and only assigning
        /// a new list does.
        /// </summary>
        List<BindableAttachmentFileView> _attachmentList = new List<BindableAttachmentFileView>();
        public List<BindableAttachmentFileView> AttachmentList
        {
            get => _attachmentList;
            set => this.RaiseAndSetIfChanged(ref _attachmentList, value);
        }

        /// <summary>
        /// Zero until set; nothing here derives it from the number of attachments.
        /// </summary>
        double _attachmentListHeight;
        public double AttachmentListHeight
        {
            get => _attachmentListHeight;
            set => this.RaiseAndSetIfChanged(ref _attachmentListHeight, value);
        }

        /// <summary>
        /// Starts white, the unmarked state.
        /// </summary>
        Color _messageBackgroundColor = Color.White;
        public Color MessageBackgroundColor
        {
            get => _messageBackgroundColor;
            set => this.RaiseAndSetIfChanged(ref _messageBackgroundColor, value);
        }
    }
}
