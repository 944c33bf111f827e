// Stand-in for regedit.exe's command line: "/e file key" exports the key with its subkeys to a .reg file
// (REGEDIT5 text, UTF-16), "/s file" imports a .reg file silently. Exit code 0 on success, 1 on failure.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace Regedit
{
    public static class Program
    {
        private const string Header = "Windows Registry Editor Version 5.00";

        public static int Main(string[] args)
        {
            try
            {
                // This takes exactly a file and a key; regedit /e with no key exports the whole
                // registry, which this stub refuses.
                if (args.Length == 3 && args[0].Equals("/e", StringComparison.OrdinalIgnoreCase))
                    return Export(args[1], args[2]) ? 0 : 1;
                if (args.Length == 2 && args[0].Equals("/s", StringComparison.OrdinalIgnoreCase))
                    return Import(args[1]) ? 0 : 1;
                Console.Error.WriteLine("usage: regedit /e file key | regedit /s file");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
            return 1;
        }

        private static bool Export(string file, string keyPath)
        {
            using (RegistryKey key = Open(keyPath, false))
            {
                if (key == null) return false;
                var sb = new StringBuilder(Header + "\r\n");
                // Section headers keep the key path as it was typed, so HKCU stays HKCU; regedit
                // writes the full hive name, such as HKEY_CURRENT_USER.
                ExportKey(key, keyPath.TrimEnd('\\'), sb);
                File.WriteAllText(file, sb.ToString(), Encoding.Unicode);
            }
            return true;
        }

        private static void ExportKey(RegistryKey key, string path, StringBuilder sb)
        {
            sb.Append("\r\n[").Append(path).Append("]\r\n");
            foreach (string name in key.GetValueNames())
            {
                sb.Append(name.Length == 0 ? "@" : Quote(name)).Append('=');
                object value = key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                switch (key.GetValueKind(name))
                {
                    // Hex data is written on a single line however long it is; regedit wraps it
                    // near 80 columns with trailing backslash continuations.
                    case RegistryValueKind.DWord: sb.Append("dword:").Append(((int)value).ToString("x8")); break;
                    case RegistryValueKind.QWord: sb.Append("hex(b):").Append(Hex(BitConverter.GetBytes((long)value))); break;
                    case RegistryValueKind.Binary: sb.Append("hex:").Append(Hex((byte[])value)); break;
                    case RegistryValueKind.ExpandString: sb.Append("hex(2):").Append(Hex(Encoding.Unicode.GetBytes((string)value + "\0"))); break;
                    case RegistryValueKind.MultiString:
                        sb.Append("hex(7):").Append(Hex(Encoding.Unicode.GetBytes(string.Concat(((string[])value).Select(s => s + "\0")) + "\0"))); break;
                    // Any kind not listed above, None among them, is written here as a quoted
                    // string; regedit writes such kinds as hex(N): bytes, for example hex(0): for
                    // None.
                    default: sb.Append(Quote(Convert.ToString(value, CultureInfo.InvariantCulture))); break;
                }
                sb.Append("\r\n");
            }
            foreach (string subName in key.GetSubKeyNames())
                using (RegistryKey sub = key.OpenSubKey(subName))
                    ExportKey(sub, path + "\\" + subName, sb);
        }

        private static bool Import(string file)
        {
            if (!File.Exists(file)) return false;
            var lines = new List<string>();
            string pending = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = pending == null ? raw : pending + raw.TrimStart();
                if (line.EndsWith("\\") && !line.StartsWith("[")) { pending = line.Substring(0, line.Length - 1); continue; }
                pending = null;
                lines.Add(line);
            }
            // Only the version 5.00 header is accepted; regedit also imports files headed
            // REGEDIT4.
            if (lines.Count == 0 || lines[0].Trim() != Header) return false;

            RegistryKey key = null;
            try
            {
                foreach (string line in lines.Skip(1).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith(";")))
                {
                    if (line.StartsWith("[-"))
                    {
                        key?.Close(); key = null;
                        DeleteKey(line.Substring(2, line.Length - 3));
                    }
                    else if (line.StartsWith("["))
                    {
                        key?.Close();
                        key = Open(line.Substring(1, line.Length - 2), true);
                        if (key == null) return false;
                    }
                    else if (key != null)
                        SetValue(key, line);
                }
            }
            finally
            {
                key?.Close();
            }
            return true;
        }

        private static void SetValue(RegistryKey key, string line)
        {
            int pos;
            string name = line.StartsWith("@") ? string.Empty : Unquote(line, out pos);
            pos = line.StartsWith("@") ? 1 : line.IndexOf('=', Unquoted(line));
            string data = line.Substring(pos + 1);
            if (data == "-") { key.DeleteValue(name, false); return; }
            if (data.StartsWith("\"")) key.SetValue(name, Unquote(data, out _), RegistryValueKind.String);
            else if (data.StartsWith("dword:")) key.SetValue(name, unchecked((int)uint.Parse(data.Substring(6), NumberStyles.HexNumber)), RegistryValueKind.DWord);
            else if (data.StartsWith("hex(b):")) key.SetValue(name, BitConverter.ToInt64(Bytes(data.Substring(7)), 0), RegistryValueKind.QWord);
            else if (data.StartsWith("hex(2):")) key.SetValue(name, Encoding.Unicode.GetString(Bytes(data.Substring(7))).TrimEnd('\0'), RegistryValueKind.ExpandString);
            else if (data.StartsWith("hex(7):"))
                key.SetValue(name, Encoding.Unicode.GetString(Bytes(data.Substring(7))).TrimEnd('\0').Split('\0'), RegistryValueKind.MultiString);
            else if (data.StartsWith("hex:")) key.SetValue(name, Bytes(data.Substring(4)), RegistryValueKind.Binary);
        }

        private static RegistryKey Open(string path, bool create)
        {
            int pos = path.IndexOf('\\');
            RegistryKey root = Root(pos < 0 ? path : path.Substring(0, pos));
            // A bare hive name with no subkey gives null, so exporting a whole hive fails here,
            // while regedit can export one.
            if (root == null || pos < 0) return null;
            string sub = path.Substring(pos + 1).Trim('\\');
            return create ? root.CreateSubKey(sub) : root.OpenSubKey(sub);
        }

        private static void DeleteKey(string path)
        {
            int pos = path.IndexOf('\\');
            RegistryKey root = Root(pos < 0 ? path : path.Substring(0, pos));
            if (root != null && pos > 0) root.DeleteSubKeyTree(path.Substring(pos + 1), false);
        }

        private static RegistryKey Root(string hive)
        {
            switch (hive.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER": case "HKCU": return Registry.CurrentUser;
                case "HKEY_LOCAL_MACHINE": case "HKLM": return Registry.LocalMachine;
                case "HKEY_CLASSES_ROOT": case "HKCR": return Registry.ClassesRoot;
                case "HKEY_USERS": case "HKU": return Registry.Users;
                case "HKEY_CURRENT_CONFIG": case "HKCC": return Registry.CurrentConfig;
                default: return null;
            }
        }

        private static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        // Reads the quoted string at the start of s; end is the index after its closing quote.
        private static string Unquote(string s, out int end)
        {
            var sb = new StringBuilder();
            int i = 1;
            for (; i < s.Length && s[i] != '"'; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) i++;
                sb.Append(s[i]);
            }
            end = i + 1;
            return sb.ToString();
        }

        private static int Unquoted(string s) { Unquote(s, out int end); return end; }

        private static string Hex(byte[] bytes) => string.Join(",", bytes.Select(b => b.ToString("x2")));

        private static byte[] Bytes(string hex) =>
            hex.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h.Trim(), 16)).ToArray();
    }
}
