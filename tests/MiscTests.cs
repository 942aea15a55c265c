/*
 * Checks two helpers outside the scenes. One is AssetBundleLoaderManager's queue of file loads
 * with callbacks, including the finalizer of a loader never started. The other is Security's RC4
 * encode and decode on a range of a byte array.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DataSecurity;
using Xunit;

public class MiscTests
{
	[Fact]
	public void AssetBundlesLoadFiveAtOnceAndCallBackWithTheirData()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Dictionary<string, string> loaded = new Dictionary<string, string>();
		for (int i = 0; i < 8; i++)
		{
			string path = Path.Combine(folder, i + ".bundle");
			File.WriteAllText(path, 7 == i ? "" : "data" + i);
			AssetBundleLoaderManager.ReserveToLoadResource(0 == i ? "file://" + path : path, (key, www) => loaded[key] = Encoding.ASCII.GetString(www.bytes));
		}
		Assert.True(AssetBundleLoaderManager.IsExistLoadingResource);
		List<int> counts = new List<int>();
		for (int i = 0; i < 3; i++)
		{
			AssetBundleLoaderManager.Update();
			counts.Add(loaded.Count);
		}
		// The counts after each Update are 0, 5 and 7. Five loads run at a time, and only seven of
		// the eight entries arrive.
		Assert.Equal(new[] { 0, 5, 7 }, counts);
		Assert.False(AssetBundleLoaderManager.IsExistLoadingResource);
		Assert.Equal("data0", loaded["file://" + Path.Combine(folder, "0.bundle")]);
		Assert.Equal("data6", loaded[Path.Combine(folder, "6.bundle")]);

		// a loader dropped before it started is finalized without a download (an exception there ends the process)
		Drop();
		System.GC.Collect();
		System.GC.WaitForPendingFinalizers();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static void Drop()
	{
		// Made and dropped in a method that is not inlined, so nothing here keeps it alive while
		// the collector runs.
		new AssetBundleLoader("never.bundle", null);
	}

	[Fact]
	public void Rc4DecodesWhatItEncoded()
	{
		byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray(), key = Encoding.ASCII.GetBytes("zombie");
		Security.RC4EnCode(data, 10, 280, key);
		// Only bytes 10 to 289 change; the ten before them and the ten after are left as they
		// were.
		Assert.Equal(Enumerable.Range(0, 10).Select(i => (byte)i), data.Take(10));
		Assert.NotEqual(Enumerable.Range(10, 280).Select(i => (byte)i), data.Skip(10).Take(280));
		// Decoding with the same key and range restores all 300 bytes.
		Security.RC4DeCode(data, 10, 280, key);
		Assert.Equal(Enumerable.Range(0, 300).Select(i => (byte)i), data);
		// RFC 6229's key stream for the key 01..08 (zeros encoded), whose key setup swaps a slot with itself
		data = new byte[32];
		Security.RC4EnCode(data, 0, 32, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
		Assert.Equal(System.Convert.FromHexString("97ab8a1bf0afb96132f2f67258da15a88263efdb45c4a18684ef87e6b19e5b09"), data);
	}
}
