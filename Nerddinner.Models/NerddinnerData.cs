/*
 * Maps three tables, Users, Dinners and Rsvps, to entity classes for LINQ to SQL. It also gives a
 * data context whose connection is chosen once, at construction. A connectionStrings entry with
 * the setting's full name is built through the provider factory it names. Without that entry, a
 * SqlConnection is made from the models' settings. The associations join each user to the dinners
 * it hosts (by HostedBy) and to its RSVPs (by AttendeeName), and join each dinner to its RSVPs (by
 * DinnerId).
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using Nerddinner.Models.Properties;

namespace Nerddinner.Models
{
    /// <summary>
    /// The LINQ to SQL data context over Nerddinner's database (schema: NerddinnerSchema.sql).
    /// </summary>
    public partial class NerddinnerDataDataContext : DataContext
    {
        /// <summary>
        /// One attribute mapping source is held statically and passed to every context this class
        /// creates.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Takes the connection from the models' settings: the configuration's connectionStrings
        /// entry of that setting, made by the provider it names, else SQL Server with the default.
        /// </summary>
        public NerddinnerDataDataContext()
            : base(CreateConnection(), mappingSource)
        {
        }

        /// <summary>
        /// Each table property returns the context's table for that entity, so queries against it
        /// are composed there and inserts on it are sent by SubmitChanges.
        /// </summary>
        public Table<User> Users { get { return GetTable<User>(); } }
        public Table<Dinner> Dinners { get { return GetTable<Dinner>(); } }
        public Table<Rsvp> Rsvps { get { return GetTable<Rsvp>(); } }

        /// <summary>
        /// The connection is returned unopened. DbProviderFactories.GetFactory throws if the named
        /// provider is not registered in the configuration.
        /// </summary>
        private static IDbConnection CreateConnection()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["Nerddinner.Models.Properties.Settings.NerddinnerConnectionString"];
            // Without the entry, the settings value is used. Its default is the local SQLEXPRESS
            // catalog, unless configuration overrides that setting.
            if (setting == null)
            {
                return new SqlConnection(Settings.Default.NerddinnerConnectionString);
            }
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            connection.ConnectionString = setting.ConnectionString;
            return connection;
        }
    }

    [Table(Name = "Users")]
    public partial class User
    {
        /// <summary>
        /// Both sets are created with the user, so Dinners and Rsvps are never null. Their setters
        /// call Assign, which refills the existing set instead of replacing it.
        /// </summary>
        private EntitySet<Dinner> _dinners = new EntitySet<Dinner>();
        private EntitySet<Rsvp> _rsvps = new EntitySet<Rsvp>();

        /// <summary>
        /// UserName is the ThisKey of both associations, so a dinner or RSVP belongs to a user only
        /// when HostedBy or AttendeeName equals it exactly.
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public string UserName { get; set; }
        [Column]
        public string Email { get; set; }
        [Column]
        public string Password { get; set; }

        /// <summary>
        /// The dinners the user hosts.
        /// </summary>
        [Association(Storage = "_dinners", ThisKey = "UserName", OtherKey = "HostedBy")]
        public EntitySet<Dinner> Dinners { get { return _dinners; } set { _dinners.Assign(value); } }

        /// <summary>
        /// The user's RSVPs.
        /// </summary>
        [Association(Storage = "_rsvps", ThisKey = "UserName", OtherKey = "AttendeeName")]
        public EntitySet<Rsvp> Rsvps { get { return _rsvps; } set { _rsvps.Assign(value); } }
    }

    [Table(Name = "Dinners")]
    public partial class Dinner
    {
        private EntitySet<Rsvp> _rsvps = new EntitySet<Rsvp>();

        /// <summary>
        /// The database generates the id, and AutoSync.OnInsert reads it back on insert. After
        /// SubmitChanges, a new dinner holds the key its Rsvps association joins on.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int DinnerId { get; set; }
        [Column]
        public string Title { get; set; }
        [Column]
        public DateTime EventDate { get; set; }
        [Column]
        public string Description { get; set; }
        [Column]
        public string HostedBy { get; set; }
        [Column]
        public string ContactPhone { get; set; }
        [Column]
        public string Address { get; set; }
        [Column]
        public string Country { get; set; }
        [Column]
        public double Latitude { get; set; }
        [Column]
        public double Longitude { get; set; }

        /// <summary>
        /// Rsvp.DinnerId is the other side of this join.
        /// </summary>
        [Association(Storage = "_rsvps", ThisKey = "DinnerId", OtherKey = "DinnerId")]
        public EntitySet<Rsvp> Rsvps { get { return _rsvps; } set { _rsvps.Assign(value); } }
    }

    [Table(Name = "Rsvps")]
    public partial class Rsvp
    {
        /// <summary>
        /// Generated and read back on insert, just as DinnerId is for dinners.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)]
        public int RsvpId { get; set; }
        [Column]
        public int DinnerId { get; set; }
        [Column]
        public string AttendeeName { get; set; }
    }
}
