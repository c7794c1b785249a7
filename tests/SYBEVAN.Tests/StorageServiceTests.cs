/*
 * Checks StorageService round trips and refusals on disk. Every test gets a new StorageService
 * over a unique temp root, with "game" holding app and player data and "data" holding assets, and
 * Dispose deletes the whole root. Files named .dat go through the binary serializer and .json
 * through JSON. The tests cover type checking on binary reads, the NotSerializable refusal, raw
 * bytes, missing files and path layout.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Source.Core.Caches;
using Source.Core.StorageServices;
using Source.Core.WebServices.Payloads.Authentication;
using Xunit;

namespace SYBEVAN.Tests
{
	public sealed class StorageServiceTests : IDisposable
	{
		/// <summary>
		/// The Guid in "N" form keeps each test's root apart, because xUnit builds a new instance
		/// for every test.
		/// </summary>
		private readonly string _root = Path.Combine(Path.GetTempPath(), "sybevan-storage-" + Guid.NewGuid().ToString("N"));
		private readonly StorageService _storage;

		public StorageServiceTests()
		{
			_storage = new StorageService(Path.Combine(_root, "game"), Path.Combine(_root, "data"));
		}

		public void Dispose()
		{
			// The delete is recursive, so every file a test wrote is removed along with the root.
			Directory.Delete(_root, true);
		}

		[Fact]
		public void GameCacheIsWrittenAndReadBackFromABinaryFile()
		{
			var written = _storage.Write(new GameCache { StaticAPIHash = "abc123" }, LocationDirectory.AppData, "GameCache.dat");
			var read = _storage.Read(out GameCache cache, LocationDirectory.AppData, "GameCache.dat");

			Assert.Equal(StatusCode.Success, written.Code);
			Assert.Equal(StatusCode.Success, read.Code);
			Assert.Equal("abc123", cache.StaticAPIHash);
		}

		/// <summary>
		/// Serializable, so the binary write succeeds, but it is not the GameCache that the
		/// following read asks for.
		/// </summary>
		[Serializable]
		private sealed class OtherType
		{
			/// <summary>
			/// Static and set only by the deserialization callback, so it stays false as long as no
			/// OtherType is ever rebuilt.
			/// </summary>
			public static bool Created;

			[OnDeserialized]
			private void OnDeserialized(StreamingContext context) { Created = true; }
		}

		[Fact]
		public void ABinaryFileNamingAnotherTypeIsRefusedWithoutCreatingIt()
		{
			// Stores the wrong type under the file name the next read expects to hold a GameCache.
			_storage.Write(new OtherType(), LocationDirectory.AppData, "GameCache.dat");

			var read = _storage.Read(out GameCache cache, LocationDirectory.AppData, "GameCache.dat");

			Assert.Equal(StatusCode.Error, read.Code);
			Assert.Null(cache);
			// A false flag shows that the read refused the file before any OtherType was
			// deserialized.
			Assert.False(OtherType.Created);
		}

		[Fact]
		public void JsonFileTakesATypeWithoutSerializableThatABinaryFileRefuses()
		{
			var payload = new StaticDataHash { Hash = "h1" };

			Assert.Equal(StatusCode.Success, _storage.Write(payload, LocationDirectory.PlayerData, "hash.json").Code);
			Assert.Equal(StatusCode.Success, _storage.Read(out StaticDataHash read, LocationDirectory.PlayerData, "hash.json").Code);
			Assert.Equal("h1", read.Hash);
			// The property Hash is expected to appear as the lowercase key "hash" in the JSON
			// text.
			Assert.Contains("\"hash\":\"h1\"", File.ReadAllText(_storage.GenerateFilePath(LocationDirectory.PlayerData, "hash.json")));

			// The same payload under a .dat name takes the binary route, which the type is not
			// marked for.
			var refused = _storage.Write(payload, LocationDirectory.PlayerData, "hash.dat");
			Assert.Equal(StatusCode.NotSerializable, refused.Code);
			// A refused write must leave no file behind.
			Assert.False(_storage.FileExist(LocationDirectory.PlayerData, "hash.dat"));
		}

		[Fact]
		public void BytesAreWrittenReadExistAndDeleted()
		{
			var bytes = new byte[] { 1, 2, 3, 250 };

			Assert.Equal(StatusCode.Success, _storage.WriteBytes(bytes, LocationDirectory.Assets, "blob.bin").Code);
			Assert.True(_storage.FileExist(LocationDirectory.Assets, "blob.bin"));
			Assert.Equal(StatusCode.Success, _storage.ReadBytes(out byte[] read, LocationDirectory.Assets, "blob.bin").Code);
			Assert.Equal(bytes, read);

			Assert.Equal(StatusCode.Success, _storage.Delete(LocationDirectory.Assets, "blob.bin").Code);
			Assert.False(_storage.FileExist(LocationDirectory.Assets, "blob.bin"));
			// A second delete of a file that is already gone reports FileNotFound rather than
			// Success.
			Assert.Equal(StatusCode.FileNotFound, _storage.Delete(LocationDirectory.Assets, "blob.bin").Code);
		}

		[Fact]
		public void MissingFilesAnswerFileNotFound()
		{
			var read = _storage.Read(out GameCache cache, LocationDirectory.AppData, "missing.dat");
			var readBytes = _storage.ReadBytes(out byte[] bytes, LocationDirectory.AppData, "missing.bin");

			Assert.Equal(StatusCode.FileNotFound, read.Code);
			// On a missing file the out value is left null, for typed reads and byte reads alike.
			Assert.Null(cache);
			Assert.Equal(StatusCode.FileNotFound, readBytes.Code);
			Assert.Null(bytes);
		}

		[Fact]
		public void GenerateFilePathPutsAppAndPlayerDataUnderTheRootAndAssetsUnderTheDataPath()
		{
			Assert.Equal(Path.Combine(_root, "game", "AppData", "a.dat"), _storage.GenerateFilePath(LocationDirectory.AppData, "a.dat"));
			Assert.Equal(Path.Combine(_root, "game", "PlayerData", "b.dat"), _storage.GenerateFilePath(LocationDirectory.PlayerData, "b.dat"));
			// Assets paths sit under the data path, and subfolders inside the name are kept.
			Assert.Equal(Path.Combine(_root, "data", "sub", "c.dat"), _storage.GenerateFilePath(LocationDirectory.Assets, Path.Combine("sub", "c.dat")));
			// Building the path creates the missing subfolder as a side effect.
			Assert.True(Directory.Exists(Path.Combine(_root, "data", "sub")));
		}
	}
}
