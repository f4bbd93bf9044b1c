/*
 * Name of the single header field that Info_File.Read_Config requires first.
 */
namespace WelteVan
{
   public class Constants_Info_File
   {
      public const string NM_Product_Group			= "Product_Group";
   }
}
