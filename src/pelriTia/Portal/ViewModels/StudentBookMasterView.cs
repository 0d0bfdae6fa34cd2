/*
 * A child's book order: id, name, alternate id, photo data, currency, whether the books are
 * reserved, the collection date as text, and the books.
 */
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    public class StudentBookMasterView
    {
        public string StudentId { get; set; }
        public string StudentName { get; set; }
        public string AlternateId { get; set; }
        public string ImageData { get; set; }
        public string Currency { get; set; }
        public bool IsReserved { get; set; }
        public string CollectionDate { get; set; }
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        public List<StudentBookView> BooksList { get; set; } = new List<StudentBookView>();
    }
}
