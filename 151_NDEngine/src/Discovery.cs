/*
 * Static holder of the discovery database connections: DbDal for the per-discovery SQLite file and
 * NddbDal for Nddb.sqlite in the resources directory. A new discovery recreates its file from
 * Template.sqlite, or through the NDF helper, and then opens both connections. An existing
 * discovery reopens its file, reloads device rows into DeviceList and can restore the latest run
 * id. Opening either kind first closes any current DbDal with saving. Other members save by
 * closing and reopening, run the final physical-connections summary, or close without saving.
 */
using NDCliClient;
using NDEngine.DbDal;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Utils;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using static NDEngine.General.Device;

namespace NDEngine
{
    public class Discovery
    {
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      

        public static NDEngine.DbDal.IDbDal DbDal { get; private set; }
        public static NDEngine.DbDal.INddbDal NddbDal { get; set; }

        public static string ResourcesDir = NDEngine.Utils.GeneralUtils
                                                                 .GetNDResourcesDirectoryPath();



        public static bool PrepareForNewDiscovery(string dbFileName)
        {
            // Short-circuits, so the NDDB is opened only after the discovery database was created
            // and opened.
            return CreateNewDb(dbFileName) && OpenNddb();
        }

        /// <summary>
        /// Closes without saving. Exceptions are logged and swallowed, and if CloseDb throws, DbDal
        /// keeps its old value.
        /// </summary>
        public static void CloseDBNoSave()
        {
            try
            {
                if (DbDal != null)
                {
                    DbDal.CloseDb(false);
                    DbDal = null;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        public static void ClearDeviceLists()
        {
            General.DeviceList.Inst.ClearDevicesList();
            General.CloudManagedDeviceList.Inst?.ClearDevicesList();
        }

        /// <summary>
        /// Returns false if opening the database, opening the NDDB or reading the devices table
        /// fails. In those cases DbDal stays assigned to the new file.
        /// </summary>
        public static bool PrepareForExistingDiscovery(string dbFileName, bool loadRunId)
        {
            try
            {
                if (DbDal != null)
                {
                    DbDal.CloseDb(true);
                    DbDal = null;
                }

                DbDal = new SQLiteDbDal(dbFileName);

                if (!DbDal.OpenDb())
                    return false;

                if (!OpenNddb())
                    return false;


                DataTable devicesTable = DbDal.GetAllDevicesNodes();
                if (devicesTable == null)
                    return false;

                General.CloudManagedDeviceList.Inst?.LoadFromDB();
                // Rows that fail conversion come back null from CreateDeviceFromDataRow and are
                // skipped rather than aborting the load.
                foreach (DataRow row in devicesTable.Rows)
                {
                    var device = CreateDeviceFromDataRow(row);
                    if (device != null)
                    {
                        DeviceList.Inst.AddDevice(device);
                        device.NotifyCloudDevice();
                    }
                }

                if (loadRunId)
                {
                    int latestRunNumber = DbDal.GetLatestRunNumber();
                    DiscoveryManager.Inst.CurrentRunId = latestRunNumber;
                }
                return true;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return false;
            }
        }

        private static bool CreateNewDb(string dbFileName)
        {
            // Delete New db file if exists.
            // Copy the Default (Template) db
            // Open the new db file
            try
            {
                if (DbDal != null)
                {
                    DbDal.CloseDb(true);
                    DbDal = null;
                }

                if (!NDEngine.Utils.NDFHelper.IsNDFFile(dbFileName))
                {
                    // For a plain SQLite name, the file and its -shm and -wal companions must all
                    // be deleted before the template copy. Any failed delete aborts.
                    if (File.Exists(dbFileName))
                    {
                        if (!NDEngine.Utils.GeneralUtils.DeleteFile(dbFileName) ||
                            !NDEngine.Utils.GeneralUtils.DeleteFile(dbFileName + "-shm") ||
                            !NDEngine.Utils.GeneralUtils.DeleteFile(dbFileName + "-wal"))
                        {
                            _log.ErrorFormat("Failed to deleted existing sqlite file (or one if it's dependent files)");
                            return false;
                        }
                    }
                    if (!GeneralUtils.CopyFile(GetTemplatePath(), dbFileName))
                        return false;
                }
                else
                {
                    // NDF names are created by NDFHelper.CreateNew instead of copying the
                    // template.
                    NDEngine.Utils.NDFHelper.CreateNew(dbFileName);
                }

                DbDal = new SQLiteDbDal(dbFileName);
                if (DbDal.OpenDb())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to create new DB file. <DbFileName = {0}> <Exception = {1}>", dbFileName, ex);
                // On exception DbDal is cleared. An OpenDb that returns false instead leaves DbDal
                // assigned and also ends in false.
                DbDal = null;
            }

            return false;
        }

        public static void LoadParamsFromDB()
        {
            var discoveryConfiguration = new DiscoveryConfiguration();
            // DiscoveryManager is initialised only when the configuration loads from the DB;
            // otherwise nothing changes.
            if (discoveryConfiguration.LoadFromDb())
                DiscoveryManager.Inst?.Init(discoveryConfiguration);
        }

        public static string GetTemplatePath()
        {
            return Path.Combine(ResourcesDir, "Template.sqlite");
        }

        private static bool OpenNddb()
        {
            try
            {
                // An NddbDal that is already open is reused as is.
                if ((NddbDal != null) && NddbDal.IsDbOpen())
                    return true;

                var nddbFilePath = Path.Combine(ResourcesDir, "Nddb.sqlite");
                _log.Info($"nddbFilePath={nddbFilePath}");
                if (File.Exists(nddbFilePath))
                {
                    _log.Info($"{nddbFilePath} exists");
                    NddbDal = new SQLiteNddbDal(nddbFilePath);
                    if (NddbDal.OpenDb())
                    {
                        _log.Info($"true");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }

            // A missing file, a failed open or an exception all end here, with NddbDal disposed
            // and cleared.
            if (NddbDal != null)
            {
                NddbDal.Dispose();
                NddbDal = null;
            }

            return false;
        }

        public static void SaveChanges()
        {
            // Saves by closing with save and reopening the same DbDal. The result of OpenDb is
            // ignored.
            if (DbDal != null)
            {
                DbDal.CloseDb(true);
                DbDal.OpenDb();
            }
        }

        public static void FinalizeDiscovery()
        {
            if (DbDal != null)
                DbDal.RunPhysicalConnectionsSummary();
        }

        /// <summary>
        /// DBNull becomes default(T), e.g. null for string. Any other value is cast directly, so a
        /// boxed long cast to int would throw. That is why NodeId and RunId below are unboxed as
        /// long first.
        /// </summary>
        public static T CastCellValue<T>(object obj)
        {
            if (obj == DBNull.Value)
                return default(T);
            else
                return (T)obj;
        }

        public static General.Device CreateDeviceFromDataRow(DataRow row)
        {
            // A null row gives null. A missing column, an unparsable IpAddress or a bad cast is
            // logged and also gives null.
            try
            {
                if (row == null)
                    return null;

                var device = new General.Device(IPAddress.Parse((string)row["IpAddress"]))
                {
                    Id = (int)(long)row["NodeId"],
                    Name = CastCellValue<string>(row["Name"]),
                    SKU = CastCellValue<string>(row["SKU"]),
                    SerialNumber = CastCellValue<string>(row["SerialNumber"]),
                    SysOID = CastCellValue<string>(row["SysOID"]),
                    Description = CastCellValue<string>(row["Description"]),
                    Vendor = CastCellValue<string>(row["Vendor"]),
                    RunId = (int)(long)row["RunId"],
                    Errors = CastCellValue<string>(row["ErrosWarnings"]),
                    Location = CastCellValue<string>(row["Location"]),
                    SoftwareVersion = CastCellValue<string>(row["SoftwareVersion"]),
                    Data =
                    {
                        [AttributeType.MacAddres]  = CastCellValue<string>(row["MACAddress"]),
                        [AttributeType.PhoneDn] = CastCellValue<string>(row["PhoneDn"]),
                        [AttributeType.IOSVersion] = CastCellValue<string>(row["IOSVersion"])
                    },
                    CDPDeviceId = CastCellValue<string>(row["CDPDeviceId"]),
                    CDPPlatform = CastCellValue<string>(row["CDPPlatform"]),
                    MatchMAC = CastCellValue<string>(row["MatchMAC"]),
                    CLIVersions = CastCellValue<string>(row["CLIVersions"])
                };
                return device;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                return null;
            }
        }
    }
}
