/*
 * Locates, creates and validates a per-group info file of named fields under the machine-wide
 * application data folder. The constructor fixes the path. Init_Info_File has a callback create
 * the file when it is absent, then Read_Config parses it, checks a single group header against the
 * constructor argument, and passes the remaining fields to a second callback. Write_Info writes a
 * list back in format mode, and failures are reported through Info_File_Error.
 */
using System;						// For Environment
using System.IO;					// For file and directory access functions
using System.Collections;
using System.Security.AccessControl;
using System.Security.Principal;

namespace WelteVan
{
    public class Info_File
    {
        public DirectoryInfo ProductGroupDirectory;
        public FileInfo InfoFile;

        /// <summary>
        /// Write_Info sets this before writing and clears it only on success; Read_Config sets it
        /// on a header problem and never clears it.
        /// </summary>
        public bool Info_File_Error;

        Named_Field_String NFS = new Named_Field_String();

        string Product_Group = "";

        public string PathProductGroupDirectory = "";
        public string InfoFile_Name = "";
        public string InfoFile_FullName = "";

        public bool Check_Error = true;

        public Info_File(string pg)
        {
            Product_Group = pg;

            PathProductGroupDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Product_Group;

            // A failure to create the folder is swallowed, so it may still be absent afterwards.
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

            // No product name is included, so group "Shop" gives shop_.ks_inf and there is one
            // info file per group.
            InfoFile_Name = Product_Group.ToLower() + "_" + ".ks_inf";

            ProductGroupDirectory = new DirectoryInfo(PathProductGroupDirectory);
            InfoFile = new FileInfo(ProductGroupDirectory.FullName + "\\" + InfoFile_Name);

            InfoFile_FullName = InfoFile.FullName;
        }

        public delegate void Create_Info();
        public delegate void Process_Info(ArrayList al);

        /// <summary>
        /// cinf runs only when the file is missing and must create it; otherwise the StreamReader
        /// in Read_Config throws and the exception propagates to the caller.
        /// </summary>
        public void Init_Info_File(Create_Info cinf, Process_Info pinf)
        {
            if (!(File.Exists(InfoFile.FullName)))
            {
                cinf();
                GrantAccess(InfoFile.FullName);
            }
            Read_Config(pinf);
        }

        private void GrantAccess(string fullPath)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(fullPath);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                // Gives the world SID full control with inheritance; any exception is ignored and
                // initialization continues.
                dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
                dInfo.SetAccessControl(dSecurity);
            }
            catch
            {

            }
        }

        public void Write_Info(ArrayList al)
        {
            Info_File_Error = true;

            try
            {
                StreamWriter SW = new StreamWriter(InfoFile.FullName);

                int i;
                Named_Field NF;

                for (i = 0; i < al.Count; i++)
                {
                    NF = (Named_Field)al[i];

                    // One field per line, with trailing whitespace trimmed before WriteLine adds
                    // the line end.
                    SW.WriteLine(NFS.Create_Field_String(NF, Constants_Named_Field_String.NFS_Mode_Format).TrimEnd((char[])null));
                }

                SW.Close();

                Info_File_Error = false;
            }
            catch
            {

            }
        }

        public void Read_Config(Process_Info pinf)
        {
            ArrayList al = new ArrayList();

            StreamReader SR = new StreamReader(InfoFile.FullName);
            NFS.FS = SR.ReadToEnd();
            SR.Close();

            // The loop ends only if each call shortens NFS.FS; fields with an empty name are
            // skipped.
            while (NFS.FS.Length > 0)
            {
                Named_Field NF = NFS.Get_Next_Named_Field();

                if (NF.Name != "") al.Add(NF);
            }

            if (Check_Error)
            {
                try
                {
                    // An empty list makes al[0] throw, and the catch reports that as
                    // Info_File_Error.
                    Named_Field NF = (Named_Field)al[0];

                    if (NF.Name != Constants_Info_File.NM_Product_Group)
                    {
                        Info_File_Error = true;
                        return;
                    }

                    if (NF.Field != Product_Group)
                    {
                        Info_File_Error = true;
                        return;
                    }

                    // The checked header is removed, so pinf receives only the body fields.
                    al.Remove(NF);
                }
                catch
                {
                    Info_File_Error = true;
                    return;
                }
            }

            // Reached only when the header matches or Check_Error is false.
            pinf(al);
        }
    }
}
