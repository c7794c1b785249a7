/*
 * Saves and loads files below a game root folder or a separate data path, chosen by
 * LocationDirectory. Every operation first builds its path with GenerateFilePath, which also
 * creates any missing parent directory. Object reads and writes use Json.NET when the file name
 * contains "json" and BinaryFormatter otherwise. Binary reads are limited to the expected type by
 * a private binder. Missing files, non-serializable types and binary formatter errors come back as
 * StorageResponse codes, while other I/O failures throw.
 */
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Source.Core.StorageServices
{
	public sealed class StorageService : IStorageService
	{
		#region Static Properties
		private static readonly string FileNotFoundMessage = "File not found.";
		/// <summary>
		/// Tested with Contains on the whole file name, so 'save.json' and also 'jsonslot.dat' both
		/// take the JSON path.
		/// </summary>
		private static readonly string JSONExtension = "json";
		#endregion

		#region Private Properties
		/// <summary>
		/// Root for AppData and PlayerData, each placed in a subfolder named after the enum member;
		/// Assets uses _dataPath with no subfolder.
		/// </summary>
		private string _gameRootFolder;
		private string _dataPath;
		#endregion

		#region Constructors
		public StorageService(string gameRootFolder, string dataPath)
		{
			_gameRootFolder = gameRootFolder;
			_dataPath = dataPath;
		}
		#endregion

		#region General Methods
		/// <summary>
		/// Example: root 'Game', PlayerData and 'saves/slot1.json' give
		/// Game/PlayerData/saves/slot1.json with the platform separator, and Game/PlayerData/saves
		/// is created if absent.
		/// </summary>
		public string GenerateFilePath(LocationDirectory directory, string fileName)
		{
			string rootDirectory = string.Empty;

			if (directory != LocationDirectory.Assets)
			{
				rootDirectory = Path.Combine(_gameRootFolder, directory.ToString());
			}
			else
			{
				rootDirectory = _dataPath;
			}

			string path = Path.Combine(rootDirectory, fileName);
			string directoryName = Path.GetDirectoryName(path);

			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}

			return path;
		}

		/// <summary>
		/// Goes through GenerateFilePath, so even an existence check creates the parent directory.
		/// </summary>
		public bool FileExist(LocationDirectory directory, string fileName)
		{
			return File.Exists(GenerateFilePath(directory, fileName));
		}

		public StorageResponse Read<T>(out T readObject, LocationDirectory directory, string fileName) where T : class
		{
			string path = GenerateFilePath(directory, fileName);
			// Set before any branch so that readObject is null on every FileNotFound or
			// caught-error return.
			readObject = null;

			if (FileExist(directory, fileName))
            {
                if(!fileName.Contains(JSONExtension))
                {
                    try
                    {
                        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            // The binder turns any type name other than T's full name into a
                            // SerializationException, which the catch below reports as
                            // StatusCode.Error.
                            BinaryFormatter formatter = new BinaryFormatter { Binder = new ExpectedTypeBinder<T>() };
                            readObject = (T)formatter.Deserialize(fileStream);
                            return new StorageResponse(StatusCode.Success, string.Empty, path);
                        }
                    }
                    catch (System.Exception exception)
                    {
                        return new StorageResponse(StatusCode.Error, exception.Message, path);
                    }
                }
                else
                {
                    // Unlike the binary branch, this has no try, so read or parse exceptions reach
                    // the caller.
                    string text = File.ReadAllText(path);
					readObject = JsonConvert.DeserializeObject<T>(text);
                    return new StorageResponse(StatusCode.Success, string.Empty, path);
                }
            }
			else
			{
				return new StorageResponse(StatusCode.FileNotFound, FileNotFoundMessage, path);
			}
		}

		public StorageResponse ReadBytes(out byte[] readBytes, LocationDirectory directory, string fileName)
		{
			string path = GenerateFilePath(directory, fileName);
			readBytes = null;

			if (FileExist(directory, fileName))
			{
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					var length = (int)fileStream.Length;
					readBytes = new byte[length];
					int count;

					int sum = 0;

					// Read may return fewer bytes than asked, so the loop reads again at offset
					// sum. For example, a 10-byte file read as 6 then 4 ends with sum 10 and
					// length 0.
					while (length > 0)
					{
						count = fileStream.Read(readBytes, sum, length);
						length -= count;
						sum += count;
					}

					return new StorageResponse(StatusCode.Success, string.Empty, path);
				}
			}
			else
			{
				return new StorageResponse(StatusCode.FileNotFound, FileNotFoundMessage, path);
			}
		}

		public StorageResponse Write<T>(T writeObject, LocationDirectory directory, string fileName) where T : class
		{
			string path = GenerateFilePath(directory, fileName);

			bool isJSON = fileName.Contains(JSONExtension);
			
			// Binary files need a type marked as Serializable.
			if(!isJSON && !typeof(T).IsSerializable)
			{
				// The check uses the declared T, not writeObject's runtime type. It runs before
				// any file is opened, so an existing file stays unchanged.
				return new StorageResponse(StatusCode.NotSerializable, "Unable to serialize object!", path);
			}

			if (isJSON)
			{
				string jsonText = JsonConvert.SerializeObject(writeObject);
				File.WriteAllText(path, jsonText);
				return new StorageResponse(StatusCode.Success, string.Empty, path);
			}
			else
			{
				// FileMode.Create replaces an existing file as soon as the stream opens, before
				// serialization begins.
				using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Write))
				{
					var formatter = new BinaryFormatter();

					try
					{
						// Only Serialize is guarded; a failure to open the stream throws to the
						// caller.
						formatter.Serialize(fileStream, writeObject);
					}
					catch(System.Exception exception)
					{
						return new StorageResponse(StatusCode.Error, exception.Message, path);
					}
					
					return new StorageResponse(StatusCode.Success, string.Empty, path);
				}
			}
		}

		/// <summary>
		/// Overwrites any existing file; any response it returns is Success, since I/O failures
		/// throw instead.
		/// </summary>
		public StorageResponse WriteBytes(byte[] writeBytes, LocationDirectory directory, string fileName)
		{
			string path = GenerateFilePath(directory, fileName);
			File.WriteAllBytes(path, writeBytes);
			return new StorageResponse(StatusCode.Success, string.Empty, path);
		}

		/// <summary>
		/// Unlike the other methods, its responses carry no path.
		/// </summary>
		public StorageResponse Delete(LocationDirectory directory, string fileName)
		{
			if (FileExist(directory, fileName))
			{
				File.Delete(GenerateFilePath(directory, fileName));
				return new StorageResponse(StatusCode.Success);
			}
			else
			{
				return new StorageResponse(StatusCode.FileNotFound, FileNotFoundMessage);
			}
		}
		#endregion

		#region Private Classes
		/// <summary>
		/// Binds a binary file only to the type it is read as, so that no other type named in the file is created.
		/// </summary>
		private sealed class ExpectedTypeBinder<T> : SerializationBinder
		{
			/// <summary>
			/// Compares only the type name and ignores assemblyName. For example, with T =
			/// GameCache the stream must name Source.Core.Caches.GameCache.
			/// </summary>
			public override System.Type BindToType(string assemblyName, string typeName)
			{
				if (typeName != typeof(T).FullName)
				{
					throw new SerializationException("Unexpected type in file: " + typeName);
				}

				return typeof(T);
			}
		}
		#endregion
	}
}
