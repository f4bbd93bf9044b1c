namespace DrabeTec
{
    /// <summary>
    /// One entry of comboBoxVendorID: vendor 0 is "All Vendors", the others show their number.
    /// </summary>
    public class VendorInfo
    {
        public VendorInfo(int vendorId, string name)
        {
            VendorId = vendorId;
            Name = name;
        }

        public int VendorId { get; }
        public string Name { get; }

        public override string ToString()
        {
            return VendorId == 0 ? Name : Name + " " + VendorId;
        }
    }
}
