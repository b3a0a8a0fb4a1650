namespace Example
{
    using System;
    using EFDataProvider;
    using EFDataProvider.Service;
    using Jalvovan.Print.Data;

    // Signs in, makes the database when it is missing, saves the brand named on the command line,
    // if one is, and prints every brand.
    public static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as Login need the main thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            WelsaLorContext.GetLogin();
            var service = new SqlServerService();
            if (!service.CheckSQLDatabaseExists())
            {
                service.CreateNewDatabase();
            }

            var brands = new BrandDAO();
            // Only the first argument is saved. With no argument, nothing is written and the
            // existing brands are still listed.
            if (args.Length > 0)
            {
                brands.Save(new BrandEntity { BrandName = args[0] });
            }

            foreach (var brand in brands.SelectAll())
            {
                Console.WriteLine(brand);
            }
        }
    }
}
