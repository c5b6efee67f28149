/*
 * Maps a hardware identifier to a HardwareProfile: null, empty or whitespace gives Unknown, a
 * trimmed value starting with R3_PREFIX gives Bwt45100_15S_V10_42, and any other value gives R5.
 */
namespace BMS_PC_Display.Core
{
    public static class HardwareProfileResolver
    {
        public const string R3_PREFIX = "BWT-45100";

        public static string Normalize(string hardware)
        {
            if (string.IsNullOrWhiteSpace(hardware))
            {
                return string.Empty;
            }

            return hardware.Trim();
        }

        public static HardwareProfile Resolve(string hardware)
        {
            string normalized = Normalize(hardware);
            if (normalized.Length == 0)
            {
                return HardwareProfile.Unknown;
            }

            // Ordinal, case-sensitive match: " BWT-45100-X " trims and matches, while "bwt-45100"
            // falls through to R5.
            if (normalized.StartsWith(R3_PREFIX, System.StringComparison.Ordinal))
            {
                return HardwareProfile.Bwt45100_15S_V10_42;
            }

            return HardwareProfile.R5;
        }
    }
}
