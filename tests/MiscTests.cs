using System.Collections.Generic;
using System.IO;
using System.Linq;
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
		List<int> counts = new List<int>();
		for (int i = 0; i < 3; i++)
		{
			AssetBundleLoaderManager.Update();
			counts.Add(loaded.Count);
		}
		Assert.Equal(new[] { 0, 5, 7 }, counts);
		Assert.Equal("data0", loaded["file://" + Path.Combine(folder, "0.bundle")]);
		Assert.Equal("data6", loaded[Path.Combine(folder, "6.bundle")]);
	}

	[Fact]
	public void Rc4DecodesWhatItEncoded()
	{
		byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray(), key = Encoding.ASCII.GetBytes("zombie");
		Security.RC4EnCode(data, 10, 280, key);
		Assert.Equal(Enumerable.Range(0, 10).Select(i => (byte)i), data.Take(10));
		Assert.NotEqual(Enumerable.Range(10, 280).Select(i => (byte)i), data.Skip(10).Take(280));
		Security.RC4DeCode(data, 10, 280, key);
		Assert.Equal(Enumerable.Range(0, 300).Select(i => (byte)i), data);
	}
}
