using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A field of a data-collection form (type 1 text, 2 mobile, 3 a list, 4 number, 5 email, 7 date) and its value.</summary>
    public class DataCollectionFieldsView
    {
        public int FieldId { get; set; }
        public string FieldTitle { get; set; }
        public int FieldTypeId { get; set; }
        public bool IsRequired { get; set; }
        public string FieldValue { get; set; }
        public List<string> SelectAnswerList { get; set; }
    }
}
