/*
 * Entity model of one content row, holding its text, description, colours, text effect, custom
 * flag and owner, tied to one Brand and one ColumnType.
 */
namespace EFDataProvider
{
    using EFDataProvider;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    public class Content
    {
        public int Id { get; set; }
        public string ContentString { get; set; }
        public string Description { get; set; }
        public string ForeColor { get; set; }
        public string BackColor { get; set; }
        public string TextEffect { get; set; }
        public bool IsCustom { get; set; }
        /// <summary>
        /// Key values that match the ColumnType and Brand navigation properties below.
        /// </summary>
        public int ColumnTypeId { get; set; }
        public int BrandId { get; set; }
        public string Owner { get; set; }
    
        public virtual Brand Brand { get; set; }
        public virtual ColumnType ColumnType { get; set; }
    }
}
