/*
 * Root entity for one document in the library database, identified by a unique Path and carrying
 * its type, checksum, license type and nullable processing flags. Its collections hold the
 * configurations, features, references and custom properties that point back to it through
 * DocumentId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SQLite.CodeFirst;

namespace SWLibraryDatabase.Models
{
    public class SWDocument
    {
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// Unique index, so a second document with the same Path is rejected by the database.
        /// </summary>
        [Index(IsUnique = true)]
        public string Path { get; set; }
        
        // full path as normalized by the path replacer
        [SqlDefaultValue(DefaultValue = "")]
        public string NormalizedPath { get; set; }

        // normalized directory along us presentation
        [SqlDefaultValue(DefaultValue = "")]
        public string Dir { get; set; }

        //normalized path along us presentation
        [SqlDefaultValue(DefaultValue = "")]
        public string FileName { get; set; }

        public string Type { get; set; }
        public string CheckSum { get; set; }

        /// <summary>
        /// Each flag is nullable, so a row can hold null as a third state besides true and false.
        /// </summary>
        public bool? Processed { get; set; }
        public bool? PdmReferencesFixed { get; set; }
        public bool? PdmReferencesReplaced { get; set; }
        public bool? CustomPropertiesFixed { get; set; }

        /// <summary>
        /// Nullable enum, so a document whose license type was never set keeps null.
        /// </summary>
        public SW_API.ModelDocument.LicenseType? LicenseType { get; set; }
        public bool? PotentiallyCorrupted { get; set; }
        public bool? Processing { get; set; }

        /// <summary>
        /// Collections start empty, so they are never null on a newly created document.
        /// </summary>
        public virtual ICollection<Configuration> Configurations { get; set; } = new List<Configuration>();
        public virtual ICollection<PartFeature> Features { get; set; } = new List<PartFeature>();
        public virtual ICollection<DocumentReference> References { get; set; } = new List<DocumentReference>();

        public virtual ICollection<CustomProperty> CustomProperties { get; set; } = new List<CustomProperty>();                
    }
}
