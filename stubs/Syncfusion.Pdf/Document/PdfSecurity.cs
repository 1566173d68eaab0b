// Stand-in for Syncfusion.Pdf.Security (Syncfusion.Pdf): the passwords and permissions a document is saved with, applied through PDFsharp.
namespace Syncfusion.Pdf.Security
{
    /// <summary>
    /// Permissions of an encrypted document.
    /// </summary>
    [Flags]
    public enum PdfPermissionsFlags
    {
        /// <summary>Every permission.</summary>
        Default = 0,
    }

    /// <summary>
    /// The security settings of a document; they take effect when it is saved.
    /// </summary>
    public class PdfSecurity
    {
        private string? userPassword;
        private string? ownerPassword;
        private PdfPermissionsFlags? permissions;

        /// <summary>
        /// Sets the user (open) password; empty for none.
        /// </summary>
        public string UserPassword
        {
            set => userPassword = value;
        }

        /// <summary>
        /// Sets the owner (permissions) password; empty for none.
        /// </summary>
        public string OwnerPassword
        {
            set => ownerPassword = value;
        }

        /// <summary>
        /// Sets the permissions.
        /// </summary>
        public PdfPermissionsFlags Permissions
        {
            set => permissions = value;
        }

        /// <summary>
        /// Applies what was set to the PDFsharp document before it is written.
        /// </summary>
        internal bool Apply(PdfSharp.Pdf.PdfDocument document)
        {
            var settings = document.SecuritySettings;
            if (userPassword == null && ownerPassword == null)
                return false;
            if (string.IsNullOrEmpty(userPassword) && string.IsNullOrEmpty(ownerPassword))
            {
                document.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
                return true;
            }

            if (userPassword != null)
                settings.UserPassword = userPassword;
            if (ownerPassword != null)
                settings.OwnerPassword = ownerPassword;
            if (permissions == PdfPermissionsFlags.Default)
            {
                settings.PermitPrint = settings.PermitFullQualityPrint = settings.PermitModifyDocument = true;
                settings.PermitExtractContent = settings.PermitAnnotations = settings.PermitFormsFill = settings.PermitAssembleDocument = true;
            }

            return true;
        }
    }
}
