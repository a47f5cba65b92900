/*
 * Holds a mail attachment's bytes, file name and optional file path, all fixed at construction.
 * The byte array reference is stored as given.
 */
namespace OneApp.Core.Models.Mail
{
    public class Attachment
    {
        public Attachment(byte[] content, string name)
        {
            Content = content;
            Name = name;
        }

        public Attachment(byte[] content, string name, string filePath) : this(content, name)
        {
            FilePath = filePath;
        }

        public byte[] Content { get; }
        public string Name { get; }
        /// <summary>
        /// Null when the two-argument constructor is used.
        /// </summary>
        public string FilePath { get; }
    }
}
