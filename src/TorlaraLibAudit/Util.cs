/*
 * Formats byte counts as short human-readable sizes and provides small host helpers: today's date,
 * the machine name, Windows major-version checks, and right-padding of strings. The three
 * formatBytesToAuto overloads all lead to the long version. A WMI property value is turned into a
 * string, parsed as a long, and then scaled.
 */
using System;
using System.Linq;
using System.Management;
using Microsoft.Win32;
using torlara.libAudit;
using System.Security.Cryptography;

namespace torlara.libAudit
{
	public class ByteConverter	
	{
		
		private const long KilobyteInBytes = 1024;
		private const long MegabyteInBytes = 1048576;
		private const long GigabyteInBytes = 1073741824;
		private const long TerabyteInBytes = 1099511627776;
		
		private const string byteSuffix = "b";
		private const string kilobyteSuffix = "kb";
		private const string megabyteSuffix = "mb";
		private const string gigabyteSuffix = "gb";
		private const string terabyteSuffix = "tb";
		
		public static string formatBytesToAuto(PropertyData mp) {
			return formatBytesToAuto(mp.Value.ToString());
		}
		
		public static string formatBytesToAuto(string input) {
			return formatBytesToAuto(long.Parse(input));
		}
		
		/// <summary>
		/// Picks the largest unit the value reaches, divides by it, and rounds to one decimal
		/// place. For example, 1536 gives 1.5kb and 1023 stays 1023b. Negative values fall through
		/// to the byte branch unchanged.
		/// </summary>
		public static string formatBytesToAuto(long input){
			
			string suffix = string.Empty;
			double byteSize = 0;
			if (input >= TerabyteInBytes){
				byteSize = input / (double)TerabyteInBytes;
				suffix = terabyteSuffix;
			} else if (input >= GigabyteInBytes) {
				byteSize = input / (double)GigabyteInBytes;
				suffix = gigabyteSuffix;
			} else if (input >= MegabyteInBytes) {
				byteSize = input / (double)MegabyteInBytes;
				suffix = megabyteSuffix;
			} else if (input >= KilobyteInBytes) {
				byteSize = input / (double)KilobyteInBytes;
				suffix = kilobyteSuffix;
			} else {
				byteSize = input;
				suffix = byteSuffix;
			}
			
			return string.Concat(System.Math.Round(byteSize, 1), suffix);
		}
		
	}
	
	public abstract class Util{

		public static string getDate()
		{
			return System.DateTime.Now.ToString("yyyy-MM-dd");
		}
				
		public static string getHostname()
		{
			return System.Environment.MachineName;
		}

		public abstract class OperatingSystem{
			
			public static readonly int XP = 5;
			public static readonly int Vista = 6;
			public static readonly int Win7 = 7;
			
			/// <summary>
			/// Compares only the major version number, so any release whose major version is 6
			/// matches.
			/// </summary>
			public static bool isVista(){
				return System.Environment.OSVersion.Version.Major == Vista;
			}
			
			public static bool isXp(){
				return System.Environment.OSVersion.Version.Major == XP;
			}
			
		}
					
		public static string pad(string s, int len){
		    return padImpl(s, len, ' ');
		}
		
		/// <summary>
		/// Appends the pad character one at a time until the length reaches len. A string already
		/// at or over len is returned unchanged. For example, pad("ab", 4) gives "ab  ".
		/// </summary>
		private static string padImpl(string s, int len, char pad){
			while(s.Length < len){
				s+= pad;
			}
			return s;
		}
		
	}
}
