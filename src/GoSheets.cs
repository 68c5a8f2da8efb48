using UnityEngine;
using System;
using System.Collections;

/*
	Retrieves data from a public spreadsheet.
	Spreadsheet must be shared with Anyone that has the link!
	
	The downloaded sheet is cached until the URL changes or the cache is cleared.
*/

public class GoSheets : MonoBehaviour
{
	/* Cached Data */
	private string cachedURL;
	private string cachedSheet;

	public void GetCell (string url, int column, int row, Action<string, int, int, string> method)
	{
		StartCoroutine (GetSheet (url, column, row, method));
	}
	
	public void ClearCache ()
	{
		cachedURL = string.Empty;
		cachedSheet = string.Empty;
	}

	public IEnumerator GetSheet (string url, int column, int row, Action<string, int, int, string> method)
	{
		int index = 0;
		int end = 0;
		int start = 0;
		
		// The sheet is downloaded only when the URL differs from the cached one, so repeated reads
		// of the same sheet reuse one download; a failed download is not kept.
		if (cachedURL != url) {
			WWW www = new WWW (url);
			yield return www;
			cachedURL = string.IsNullOrEmpty (www.error) ? url : null;
			cachedSheet = www.text;
		} else {
			// Yielding on a cache hit as well means the callback always runs after at least one
			// frame.
			yield return null;
		}
		
		string data = cachedSheet;
		string[] lines = data.Split ('\n');
		
		// Rows and columns are 1-based; lines are split on newlines and cells on tabs.
		row = row - 1;	
		
		while (index < column) {
			start = end + 1;
			end = lines [row].IndexOf ("\t", index == 0 ? 0 : start);
			
			if (end == -1) {
				end = lines [row].Length;
			}
			
			index = index + 1;
		}
		// For "ab\tcd", column 1 ends with start 1 and end 2, giving Substring(0, 2) "ab". Column
		// 2 gives start 3 and end 5, giving "cd".
		if (column == 1) {
			method (url, column, row + 1, lines [row].Substring (start - 1, (end + 1) - start));			
		} else {
			method (url, column, row + 1, lines [row].Substring (start, end - start));
		}
	}
}
