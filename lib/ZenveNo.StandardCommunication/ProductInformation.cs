namespace ZenveNo.StandardCommunication
{
    /// <summary>
    /// The manufacturer and product names that a connected device reports.
    /// </summary>
    public class ProductInformation
    {
        public ProductInformation(string manufacturer, string product)
        {
            Manufacturer = manufacturer;
            Product = product;
        }

        public string Manufacturer { get; private set; }

        public string Product { get; private set; }
    }
}
