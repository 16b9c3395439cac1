using System.Drawing;

namespace BelviLix.Plugins.Models
{
    /// <summary>
    /// Customer identification with which the shared plug-in is individualized
    /// </summary>
    public class CustomerData
    {
        public string CustomerName { get; set; }
        public string ApplicationName { get; set; }
        /// <summary>
        /// Application name under which shunt data is kept in the drawing's Xrecords
        /// </summary>
        public string XRecordApplicationName { get; set; }
        public Bitmap Logo { get; set; }

        /// <summary>
        /// Create customer data
        /// </summary>
        /// <param name="customerName_">Customer name</param>
        /// <param name="applicationName_">Application name, also the Xrecord application name</param>
        /// <returns>Customer data</returns>
        public static CustomerData CreateCustomerData(string customerName_, string applicationName_)
        {
            CustomerData customerData = new CustomerData();
            customerData.CustomerName = customerName_;
            customerData.ApplicationName = applicationName_;
            customerData.XRecordApplicationName = applicationName_;
            return customerData;
        }
    }
}
