/*
 * Opens the system chooser for an email carrying several attachments. Each attachment file is
 * copied to a temp file in the current activity's external cache directory and exposed as a
 * FileProvider content URI under the authority "<package>.fileprovider". All URIs go into one
 * ActionSendMultiple intent that grants read permission. The subject falls back to fixed text when
 * it is null or empty, and no chooser starts when there is no current activity.
 */
using Android.Content;
using Android.OS;
using Android.Webkit;

using OneApp.Application.Interfaces.Services.Contexts;
using OneApp.Core.Models.Mail;

using Java.IO;

using AndroidX.Core.Content;

using File = Java.IO.File;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Managers;

public class MailComposerService : IMailComposerService
{
    private const int MailResultRequestCode = 1111;

    public MailComposerService()
    {
    }

    public void SendAttachments(IEnumerable<Attachment> attachments, string? subject = default)
    {
        var intent = new Intent(Intent.ActionSendMultiple);
        intent.SetType("message/rfc822");
        intent.PutExtra(Intent.ExtraSubject, string.IsNullOrEmpty(subject) ? "Logs from OneApp" : subject);

        var uris = GetAttachmentUris(attachments);
        AddAttachments(intent, uris);
        Platform.CurrentActivity?.StartActivityForResult(Intent.CreateChooser(intent, "Send Email"), MailResultRequestCode);
    }

    private List<IParcelable> GetAttachmentUris(IEnumerable<Attachment> attachments)
    {
        var uris = new List<IParcelable>();
        var activity = Platform.CurrentActivity;

        foreach (var attachment in attachments)
        {
            var file = new File(attachment.FilePath);
            // CreateTempFile puts generated characters between prefix and suffix: Name "log.txt"
            // gives prefix "log" and suffix ".txt". Java rejects a prefix shorter than three
            // characters.
            var externalFile = File.CreateTempFile(
                Path.GetFileNameWithoutExtension(attachment.Name),
                Path.GetExtension(attachment.Name),
                activity?.ExternalCacheDir);

            CopyFile(file, externalFile);

            // A copy that does not exist or cannot be read is left out of the list without any
            // error.
            if (externalFile.Exists() && externalFile.CanRead())
            {
                var authority = $"{activity?.ApplicationContext?.PackageName}.fileprovider";
                var fileUri = FileProvider.GetUriForFile(activity, authority, externalFile);
                uris.Add(fileUri);
            }
        }
        return uris;
    }

    private void CopyFile(File source, File destination)
    {
        using var input = new FileInputStream(source);
        using var output = new FileOutputStream(destination);

        var buffer = new byte[1024];
        int read;

        // Read returns -1 at the end of the stream, so the loop stops at the end or on a
        // zero-length read.
        while ((read = input.Read(buffer)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }

    private void AddAttachments(Intent intent, List<IParcelable> uris)
    {
        // The read grant lets the receiving mail app open the FileProvider URIs, which are
        // otherwise private to this app.
        intent.AddFlags(ActivityFlags.GrantReadUriPermission);
        intent.PutParcelableArrayListExtra(Intent.ExtraStream, uris);
        intent.SetAction(Intent.ActionSendMultiple);
    }
}
