/*
 * Static queue that runs at most s_processCount loaders at once. Reserved loaders wait in
 * s_reserveList. Each Update first steps every running loader and drops the finished ones, then
 * moves waiting loaders into the running list while slots remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleLoaderManager
{
	static List<AssetBundleLoader> s_reserveList = new List<AssetBundleLoader>();
	static List<AssetBundleLoader> s_processingList = new List<AssetBundleLoader>();
	static int s_processCount = 5;
	
	static public bool IsExistLoadingResource 
	{ 
		get { return s_reserveList.Count != 0 || s_processingList.Count != 0; } 
	}
	
	static public void ReserveToLoadResource(AssetBundleLoader resourceLoader)
	{
		if (null == resourceLoader) return;
		
		s_reserveList.Add(resourceLoader);
	}
	
	static public void ReserveToLoadResource(string key, ExecuteDelegate callback)
	{
		AssetBundleLoader assetBundleLoader = new AssetBundleLoader(key, callback);
		ReserveToLoadResource(assetBundleLoader);
	}
	
	static public void Update()
	{
		ProcessToLoad();
		ProcessToReserve();
	}
	
	static void ProcessToLoad()
	{
		if (s_processingList.Count == 0) return;
		
		foreach (AssetBundleLoader item in s_processingList)
		{
			item.Process();
		}
		
		// Finished loaders are removed after the loop, since a foreach cannot modify the list it
		// iterates.
		s_processingList.RemoveAll(rhs => rhs.IsDone);
	}
	
	static void ProcessToReserve()
	{
		if (s_reserveList.Count == 0) return;

		for (int i = 0; i < s_reserveList.Count; ++i)
		{
			// With a cap of 5, three running and four waiting loaders means two start now and two
			// keep waiting.
			if (s_processCount <= s_processingList.Count) break;

			AssetBundleLoader assetBundleLoader = s_reserveList[i];
			if (!assetBundleLoader.IsProcessing) assetBundleLoader.Start();
			s_processingList.Add(assetBundleLoader);
		}

		// Loaders just moved to the running list report IsProcessing, so only those leave the
		// reserve and the rest wait for a later frame.
		s_reserveList.RemoveAll(rhs => rhs.IsProcessing == true);
	}
}
