/*
 * Maps an attachment's file name to one of five icon images by its extension, for one-way
 * bindings. AttachmentTypeToImageSourceConverter reuses it by turning a bare type such as "pdf"
 * into ".pdf".
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours
{
    /// <summary>
    /// The icon of an attachment, chosen by the extension of its file name.
    /// </summary>
    public class AttachmentFileToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string value becomes "", whose extension is empty and falls to the
            // generic icon. Lowering the case lets "Report.PDF" match ".pdf". GetExtension keeps
            // the dot and takes only the last one, so "a.tar.gz" gives ".gz".
            switch (Path.GetExtension(value as string ?? string.Empty).ToLowerInvariant())
            {
                case ".pdf":
                    return ImageSource.FromFile("pdf_icon.png");
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".gif":
                case ".bmp":
                    return ImageSource.FromFile("image_icon.png");
                case ".doc":
                case ".docx":
                    return ImageSource.FromFile("doc_icon.png");
                case ".xls":
                case ".xlsx":
                    return ImageSource.FromFile("excel_icon.png");
                default:
                    return ImageSource.FromFile("file_icon.png");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way use throws.
            throw new NotSupportedException();
        }
    }
}
