namespace WelteVan
{
    public class Constants_Named_Field_String
    {
        public const char ASCII_NUL = (char)0;						// ASCII NUL
        public const char ASCII_EOT = (char)4;						// ASCII End Of Transmission

        /// <summary>
        /// These repeat ASCII_NUL and ASCII_EOT under shorter names, with the same values.
        /// </summary>
        public const char Null = (char)0;							// ASCII NUL
        public const char End = (char)4;							// ASCII End Of Transmission

        public const char Default_Named_Field_Separator = ';';		// Named field default separator character

        /// <summary>
        /// The field and row terminators are both '\n', so one line holds one field as Write_Config
        /// and Write_Info emit them.
        /// </summary>
        public const char Default_Named_Field_Terminator = '\n';	// Named field default terminator character
        public const char Default_Named_Field_Row_Terminator = '\n';	// Named field default row terminator character

        public const char Default_Named_Field_Block_Delimiter_Opening = '{';	// Named field default block delimiter opening character (matching pair with Default_Named_Field_Block_Delimiter_Closing)
        public const char Default_Named_Field_Block_Delimiter_Closing = '}';	// Named field default block delimiter closing character (matching pair with Default_Named_Field_Block_Delimiter_Opening)

        /// <summary>
        /// Mode strings are passed to Create_Field_String, and the settings files use "format".
        /// </summary>
        public const string NFS_Mode_Normal = "normal";
        public const string NFS_Mode_Format = "format";
        public const string NFS_Mode_Network = "network";
    }
}
