/*
 * Lists every section effect by projecting each SectionEffect row into a SectionEffectEntity
 * inside the query, on a WelsaLorContextEx that is disposed before SelectAll returns.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Adapdev;
using Adapdev.Text;
using System.Linq.Expressions;
using System.Linq;
using EFDataProvider;

namespace Jalvovan.Print.Data
{
    public class SectionEffectDAO
    {
        public static readonly string DATABASE_NAME = "";
        public static readonly string TABLE_NAME = "SectionEffect";
        public static readonly string TABLE_PRIMARYKEY = "SectionEffectIdID";

        public static readonly string COLUMN_SECTIONEFFECTIDID = "SectionEffectIdID";
        public static readonly string COLUMN_SECTIONEFFECT = "SectionEffect";

        public List<SectionEffectEntity> SelectAll()
        {
            using (var db = new WelsaLorContextEx())
            {
                var sectionEffects = db.SectionEffects;
                var query = sectionEffects.Select(MapToSectionEffectEntity());
                // ToList runs the query before the context is disposed.
                var result = query.ToList();
                return result;
            }
        }

        /// <summary>
        /// Maps Id to SectionEffectIdID and maps the effect text with trailing spaces removed;
        /// because it is an expression, the mapping becomes part of the query.
        /// </summary>
        private static Expression<Func<SectionEffect, SectionEffectEntity>> MapToSectionEffectEntity()
        {
            return p => new SectionEffectEntity()
            {
                SectionEffectIdID = p.Id,
                SectionEffect = p.Effect.TrimEnd()
            };
        }
    }
}
