// Stand-in for the PCLStorage package (not served here): the app's local storage is a folder on
// disk, Stubs.DeviceSettings.LocalStorage.
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
	public enum CreationCollisionOption
	{
		/// <summary>
		/// Only OpenIfExists is defined here; PCLStorage also has GenerateUniqueName,
		/// ReplaceExisting and FailIfExists.
		/// </summary>
		OpenIfExists
	}

	public interface IFile
	{
		Task<string> ReadAllTextAsync();
		Task WriteAllTextAsync(string contents);
	}

	public interface IFolder
	{
		Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);
		Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
	}

	public class FileSystem
	{
		public static FileSystem Current { get; } = new FileSystem();

		public IFolder LocalStorage { get { return new DiskFolder(Stubs.DeviceSettings.LocalStorage); } }
	}

	class DiskFolder : IFolder
	{
		readonly string path;

		public DiskFolder(string path)
		{
			this.path = path;
		}

		public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
		{
			var folder = Directory.CreateDirectory(Path.Combine(path, desiredName));
			return Task.FromResult<IFolder>(new DiskFolder(folder.FullName));
		}

		/// <summary>
		/// The option is ignored and an existing file is kept, which matches PCLStorage only for
		/// OpenIfExists, the one option this stub defines.
		/// </summary>
		public async Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
		{
			Directory.CreateDirectory(path);
			string file = Path.Combine(path, desiredName);
			if (!File.Exists(file))
			{
				await File.WriteAllTextAsync(file, "");
			}
			return new DiskFile(file);
		}
	}

	class DiskFile : IFile
	{
		readonly string path;

		public DiskFile(string path)
		{
			this.path = path;
		}

		public Task<string> ReadAllTextAsync()
		{
			return File.ReadAllTextAsync(path);
		}

		public Task WriteAllTextAsync(string contents)
		{
			return File.WriteAllTextAsync(path, contents);
		}
	}
}
