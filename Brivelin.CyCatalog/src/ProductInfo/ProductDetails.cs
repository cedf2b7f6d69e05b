/*
 * Plain property bag implementing IProductDetails: each value, including the raw PDF bytes, is
 * stored and returned directly with no checks.
 */
using Brivelin.CyGUI.Controls;

namespace ProductInfo
{
    internal class ProductDetails : IProductDetails
    {
        public string Product { get; set; }

        public string ProductLink { get; set; }

        public string ProductLinkText { get; set; }

        public string Company { get; set; }

        public string CompanyLink { get; set; }

        public string CompanyLinkText { get; set; }

        public byte[] PdfData { get; set; }
    }
}
