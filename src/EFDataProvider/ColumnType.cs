/*
 * Entity model of a column type: its key, description, content width bounds, an effect string and
 * the Content rows that use it.
 */
namespace EFDataProvider
{
    using System.Collections.Generic;
    
    
    public class ColumnType
    {
        public ColumnType()
        {
            // Gives a new ColumnType an empty set rather than null.
            this.Contents = new HashSet<Content>();
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public int MinContentWidth { get; set; }
        public int MaxContentWidth { get; set; }
        public string ContentEffect { get; set; }
    
        public virtual ICollection<Content> Contents { get; set; }
    }
}
