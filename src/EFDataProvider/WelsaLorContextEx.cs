/*
 * A WelsaLorContext whose every instance has automatic change detection and lazy loading switched
 * off.
 */
namespace EFDataProvider
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    internal class WelsaLorContextEx : WelsaLorContext
    {
        public WelsaLorContextEx()
            : base()
        {
            this.Configuration.AutoDetectChangesEnabled = false;
            this.Configuration.LazyLoadingEnabled = false;
        }
    }
}
