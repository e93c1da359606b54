/*
 * Plain data holder for one custom property, with every field kept as text, including type,
 * resolve status and link.
 */
namespace SW_API
{
    using System;
    using System.Linq.Expressions;
    using System.Windows.Forms;
    using SolidWorks.Interop.sldworks;
    using SolidWorks.Interop.swconst;
    using SolidWorksTools;

    
    public class CustomProperty
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string Resolved { get; set; }
        public string Link { get; set; }

        public override string ToString()
        {
            // Joins the fields as "Name: Value, Resolved, Link, Type"; a null field becomes empty
            // text.
            return Name + ": " + Value + ", " + Resolved + ", " + Link + ", " + Type;
        }
    }
}
