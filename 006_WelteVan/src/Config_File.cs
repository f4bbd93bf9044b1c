/*
 * Locates, creates and validates a per-product settings file of named fields under the
 * machine-wide application data folder. The constructor fixes the folder and file path.
 * Init_Config_File has a caller callback create the file when it is absent. Read_Config then
 * parses the file, checks a leading group, family, name and version header against the constructor
 * arguments, and hands the remaining fields to a second callback. Write_Config writes a field list
 * back in format mode. Most failures are reported through Config_File_Error rather than as
 * exceptions.
 */
using System;						// For Environment
using System.IO;					// For Directory, File, FileInfo, DirectoryInfo
using System.Collections;
using System.Security.AccessControl;
using System.Security.Principal;

namespace WelteVan
{
    public class Config_File
    {
        public DirectoryInfo ProductGroupDirectory;
        public FileInfo ConfigFile;

        /// <summary>
        /// Write_Config sets this before writing and clears it only after a complete write;
        /// Read_Config sets it on any header problem but never clears it.
        /// </summary>
        public bool Config_File_Error;

        Named_Field_String NFS = new Named_Field_String();

        string Product_Group = "";
        string Product_Family = "";
        string Product_Name = "";

        public string PathProductGroupDirectory = "";
        public string ConfigFile_Name = "";
        public string ConfigFile_FullName = "";

        /// <summary>
        /// When false, Read_Config skips the header checks and passes every parsed field, header
        /// included, to the callback.
        /// </summary>
        public bool Check_Error = true;

        public Config_File(string pg, string pf, string pn)
        {
            Product_Group = pg;
            Product_Family = pf;
            Product_Name = pn;

            PathProductGroupDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Product_Group;

            // A failure to create the folder is swallowed, so it may still be missing; later file
            // access then throws or fails.
            if (!(Directory.Exists(PathProductGroupDirectory)))
            {
                try
                {
                    Directory.CreateDirectory(PathProductGroupDirectory);
                }
                catch
                {

                }
            }

            // The family is not part of the name: group "Shop" and name "Main" give
            // shop_main.ks_cfg inside CommonApplicationData\Shop.
            ConfigFile_Name = Product_Group.ToLower() + "_" + Product_Name.ToLower() + ".ks_cfg";

            ProductGroupDirectory = new DirectoryInfo(PathProductGroupDirectory);
            ConfigFile = new FileInfo(ProductGroupDirectory.FullName + "\\" + ConfigFile_Name);

            ConfigFile_FullName = ConfigFile.FullName;
        }

        public delegate void Create_Config();
        public delegate void Process_Config(ArrayList al);

        /// <summary>
        /// ccfg runs only when the file is missing and is expected to write it, for example through
        /// Write_Config. If it does not, the StreamReader in Read_Config throws and the exception
        /// reaches the caller.
        /// </summary>
        public void Init_Config_File(Create_Config ccfg, Process_Config pcfg)
        {
            if (!(File.Exists(ConfigFile.FullName)))
            {
                ccfg();
                GrantAccess(ConfigFile.FullName);
            }
            Read_Config(pcfg);
        }

        private void GrantAccess(string fullPath)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(fullPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                // Adds a rule giving the world SID full control, inherited by child objects and
                // containers; any exception is ignored.
                dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                dInfo.SetAccessControl(dSecurity);
            }
            catch
            {

            }
        }

        public void Write_Config(ArrayList al)
        {
            Config_File_Error = true;

            try
            {
                StreamWriter SW = new StreamWriter(ConfigFile.FullName);

                int i;
                Named_Field NF;

                for (i = 0; i < al.Count; i++)
                {
                    NF = (Named_Field)al[i];

                    // One field per line; trailing whitespace is trimmed from the formatted field
                    // because WriteLine adds its own line end.
                    SW.WriteLine(NFS.Create_Field_String(NF, Constants_Named_Field_String.NFS_Mode_Format).TrimEnd((char[])null));
                }

                SW.Close();

                Config_File_Error = false;
            }
            catch
            {

            }
        }

        public void Read_Config(Process_Config pcfg)
        {
            ArrayList al = new ArrayList();

            StreamReader SR = new StreamReader(ConfigFile.FullName);
            NFS.FS = SR.ReadToEnd();
            SR.Close();

            // The loop ends only if each Get_Next_Named_Field call shortens NFS.FS; fields with an
            // empty name are dropped.
            while (NFS.FS.Length > 0)
            {
                Named_Field NF = NFS.Get_Next_Named_Field();

                if (NF.Name != "") al.Add(NF);
            }

            if (Check_Error)
            {
                try
                {
                    // An empty or too-short list makes al[0] throw ArgumentOutOfRangeException,
                    // which the catch turns into Config_File_Error.
                    Named_Field NF = (Named_Field)al[0];

                    if (NF.Name != Constants_Config_File.NM_Product_Group)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    if (NF.Field != Product_Group)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    // Each header entry is removed once it has been checked, so al[0] is always
                    // the next expected header and the callback sees only the body fields.
                    al.Remove(NF);

                    NF = (Named_Field)al[0];

                    if (NF.Name != Constants_Config_File.NM_Product_Family)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    if (NF.Field != Product_Family)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    al.Remove(NF);

                    NF = (Named_Field)al[0];

                    if (NF.Name != Constants_Config_File.NM_Product_Name)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    if (NF.Field != Product_Name)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    al.Remove(NF);

                    NF = (Named_Field)al[0];

                    // Only the version field's name is checked; its value is not compared.
                    if (NF.Name != Constants_Config_File.NM_Product_Version)
                    {
                        Config_File_Error = true;
                        return;
                    }

                    al.Remove(NF);
                }
                catch
                {
                    Config_File_Error = true;
                    return;
                }
            }

            // Reached only when the header checks pass or are turned off.
            pcfg(al);
        }
    }
}
