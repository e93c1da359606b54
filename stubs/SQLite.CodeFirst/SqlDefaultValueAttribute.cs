// Stands in for the SQLite.CodeFirst package's SqlDefaultValueAttribute (the package is not served here).
using System;

namespace SQLite.CodeFirst
{
    /// <summary>
    /// The column's default in the table's DDL; the model carries it as the column annotation
    /// named AnnotationName, which the SQLite migration SQL generator writes as DEFAULT '...'.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SqlDefaultValueAttribute : Attribute
    {
        public const string AnnotationName = "SqlDefaultValue";

        public string DefaultValue { get; set; }
    }
}
