/*
 * Entity model of a brand: its key, name, default flag and the Content rows linked to it.
 */
namespace EFDataProvider
{
    using System.Collections.Generic;
    
    
    public class Brand
    {
        public Brand()
        {
            // Gives a new Brand an empty set rather than null.
            this.Contents = new HashSet<Content>();
        }

        public int Id { get; set; }
        public string BrandName { get; set; }
        public bool IsDefault { get; set; }
    
        public virtual ICollection<Content> Contents { get; set; }
    }
}
