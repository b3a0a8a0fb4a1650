/*
 * Saves a brand, runs the example's Main with no arguments while the console is captured, and
 * checks that the brand appears in the output. The console writer is restored even if Main throws.
 */
namespace EFDataProvider.Tests
{
    using System;
    using System.IO;
    using Jalvovan.Print.Data;
    using Xunit;

    [Collection("Database")]
    public class ExampleTests
    {
        [Fact]
        public void ExampleWithoutABrandPrintsTheBrands()
        {
            new BrandDAO().Save(new BrandEntity { BrandName = "Hooli" });
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Example.Program.Main(new string[0]);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("BrandName=Hooli", output.ToString());
        }
    }
}
