/*
 * Turns CSV text into an ArrayList of Hashtables, one per data row, keyed by the header row's
 * column names. The text can come from a file, a Resources TextAsset or a string, and every route
 * ends in parseString. parseFile falls back to Resources when the path does not exist.
 */
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine;

namespace BrideRia
{
	public class CSVParser
	{
		/// <summary>
		/// Splits on a comma only when an even number of quotes follows it, so commas inside quoted
		/// fields stay in the value.
		/// </summary>
		private static string SPLIT_RE = @",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))";
		private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
		private static char[] TRIM_CHARS = { '\"' };
	    
		public static ArrayList parseResource(string fileName){
			TextAsset file = Resources.Load(fileName) as TextAsset;
			return parseAsset(file);
		}

		public static ArrayList parseFile(string filePath)
		{
			if (File.Exists (filePath)) {
				Debug.LogFormat ("Load file: {0}", filePath);
				string text = File.ReadAllText (filePath);
				return parseString (text);
			} 

			Debug.LogFormat ("Load Resource: {0}", filePath);
			return parseResource (filePath);
	    }

		static public ArrayList parseAsset(TextAsset file){
			return parseString(file.text);
		}

		static public ArrayList parseString(string text)
		{
			var list = new ArrayList ();
			var lines = Regex.Split(text, LINE_SPLIT_RE);
			
			if(lines.Length <= 1) return list;
			
			var header = Regex.Split(lines[0], SPLIT_RE);
			for(var i=1; i < lines.Length; i++) {
				
				var values = Regex.Split(lines[i], SPLIT_RE);
				if(values.Length == 0 ||values[0] == string.Empty) continue;
				
				var entry = new Hashtable();
				// Cells beyond the header are dropped, and columns missing from a short row get no
				// key.
				for(var j=0; j < header.Length && j < values.Length; j++ ) {
					string value = values[j];
					value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", string.Empty);
					entry[header[j]] = value;
				}
				list.Add(entry);
			}
			return list;
		}
	}
}
