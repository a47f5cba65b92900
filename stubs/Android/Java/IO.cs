// Stand-in for Java.IO of the Android host (Mono.Android): files on the host's own file system.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        public string Path => AbsolutePath;

        public string Name => System.IO.Path.GetFileName(AbsolutePath);

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);

        public bool CanRead() => Exists();

        public static File CreateTempFile(string prefix, string suffix, File directory = null)
        {
            var folder = directory?.AbsolutePath ?? System.IO.Path.GetTempPath();
            var path = System.IO.Path.Combine(folder, prefix + System.Guid.NewGuid().ToString("N") + (suffix ?? ".tmp"));
            System.IO.File.WriteAllBytes(path, System.Array.Empty<byte>());
            return new File(path);
        }
    }

    public class FileInputStream : Java.Lang.Object
    {
        private readonly System.IO.Stream _stream;

        public FileInputStream(File file)
        {
            _stream = System.IO.File.OpenRead(file.AbsolutePath);
        }

        public int Read(byte[] buffer) { var n = _stream.Read(buffer, 0, buffer.Length); return n == 0 ? -1 : n; }

        public void Close() => _stream.Dispose();

        protected override void Dispose(bool disposing) => _stream.Dispose();
    }

    public class FileOutputStream : Java.Lang.Object
    {
        private readonly System.IO.Stream _stream;

        public FileOutputStream(File file)
        {
            _stream = System.IO.File.Create(file.AbsolutePath);
        }

        public void Write(byte[] buffer) => _stream.Write(buffer, 0, buffer.Length);

        public void Write(byte[] buffer, int offset, int count) => _stream.Write(buffer, offset, count);

        public void Close() => _stream.Dispose();

        protected override void Dispose(bool disposing) => _stream.Dispose();
    }
}
