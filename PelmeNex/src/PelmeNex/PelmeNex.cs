/*
 * Holds process-wide factory-mode settings in static fields, plus a base SQLite row type whose
 * integer key the database assigns on insert.
 */
using BMS_PC_Display;
using SQLite;
using Stateless;
using Stateless.Graph;
using System.IO.Ports;

namespace PelmeNex {
	internal class Global {
		public static bool IsFactoryMode = false;
		public static int FactoryModeMaxVoltageDiff = 0;
		public static int FactoryModeMaxCurrentDiff = 0;
		/// <summary>
		/// Unlike the command string below, this starts as null until assigned.
		/// </summary>
		public static string FactoryModeBootIdentifier;
		public static string FactoryModeCurrentCmd = "";
	}

	public class SQLRecord {
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
	}
}
