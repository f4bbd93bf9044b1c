/*
 * Names of the four header fields that Config_File.Read_Config expects, in this order, at the top
 * of a config file.
 */
namespace WelteVan
{
   public class Constants_Config_File
   { 
      public const string NM_Product_Group = "Product_Group";
      public const string NM_Product_Family = "Product_Family";
      public const string NM_Product_Name = "Product_Name";
      public const string NM_Product_Version = "Product_Version";
   }
}
