using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace EADPostMid.Models
{
    public partial class DataClasses1DataContext : DataContext
    {
        private static MappingSource mappingSource = new AttributeMappingSource();

        public DataClasses1DataContext() :
            base(ConfigurationManager.ConnectionStrings["shopConnectionString"].ConnectionString, mappingSource)
        {
        }

        public Table<admins> admins { get { return this.GetTable<admins>(); } }
        public Table<users> users { get { return this.GetTable<users>(); } }
        public Table<Mobiles> Mobiles { get { return this.GetTable<Mobiles>(); } }
        public Table<laptops> laptops { get { return this.GetTable<laptops>(); } }
        public Table<carts> carts { get { return this.GetTable<carts>(); } }
        public Table<makeOrders> makeOrders { get { return this.GetTable<makeOrders>(); } }
        public Table<Sales> Sales { get { return this.GetTable<Sales>(); } }
    }

    [Table(Name = "admins")]
    public partial class admins
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string email { get; set; }
        [Column] public string password { get; set; }
        [Column] public string type { get; set; }
    }

    [Table(Name = "users")]
    public partial class users
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string name { get; set; }
        [Column] public string email { get; set; }
        [Column] public string mobile { get; set; }
        [Column] public string password { get; set; }
        [Column] public string type { get; set; }
    }

    [Table(Name = "Mobiles")]
    public partial class Mobiles
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int mobId { get; set; }
        [Column] public string name { get; set; }
        [Column] public string desc { get; set; }
        [Column] public double price { get; set; }
        [Column] public string year { get; set; }
        [Column] public string model { get; set; }
        [Column] public string company { get; set; }
        [Column] public string pic { get; set; }
    }

    [Table(Name = "laptops")]
    public partial class laptops
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int laptopId { get; set; }
        [Column] public string name { get; set; }
        [Column] public string desc { get; set; }
        [Column] public double price { get; set; }
        [Column] public string year { get; set; }
        [Column] public string model { get; set; }
        [Column] public string company { get; set; }
        [Column] public string ram { get; set; }
        [Column] public string rom { get; set; }
        [Column] public string display_size { get; set; }
        [Column] public string processor { get; set; }
        [Column] public string pic { get; set; }
    }

    [Table(Name = "carts")]
    public partial class carts
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public int userId { get; set; }
        [Column] public int productId { get; set; }
        [Column] public string productName { get; set; }
        [Column] public int quantity { get; set; }
        [Column] public double price { get; set; }
        [Column] public DateTime date { get; set; }
        [Column] public string email { get; set; }
        [Column] public string type { get; set; }
    }

    [Table(Name = "makeOrders")]
    public partial class makeOrders
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int orderId { get; set; }
        [Column] public int userId { get; set; }
        [Column] public int productId { get; set; }
        [Column] public string productName { get; set; }
        [Column] public int quantity { get; set; }
        [Column] public double price { get; set; }
        [Column] public DateTime date { get; set; }
        [Column] public string email { get; set; }
        [Column] public string type { get; set; }
    }

    [Table(Name = "Sales")]
    public partial class Sales
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int saleId { get; set; }
        [Column] public int orderId { get; set; }
        [Column] public int userId { get; set; }
        [Column] public int productId { get; set; }
        [Column] public string productName { get; set; }
        [Column] public int quantity { get; set; }
        [Column] public double price { get; set; }
        [Column] public DateTime date { get; set; }
        [Column] public string email { get; set; }
        [Column] public string type { get; set; }
    }
}
