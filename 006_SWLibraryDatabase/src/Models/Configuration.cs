/*
 * Entity for one named configuration of a stored document, linked to its SWDocument through
 * DocumentId, owning lists of its parameter values and custom properties.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
    public class Configuration
    {
        [Key]
        public int Id { get; set; }
        [ForeignKey(nameof(SWDocument))]
        public int DocumentId { get; set; }
        public SWDocument SWDocument { get; set; }
        public string ConfigurationName { get; set; }
        public virtual List<ParameterValue> ParameterValues { get; set; } = new List<ParameterValue>();
        public virtual List<CustomProperty> CustomProperties { get; set; } = new List<CustomProperty>();
    }
}
