/*
 * Entity for one custom property read from a document, holding its name, type, value and LinkedTo
 * text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
  public class CustomProperty
  {
    [Key]
    public int Id { get; set; }
    public int DocumentId { get; set; }
    [ForeignKey("DocumentId")]
    public virtual SWDocument Document { get; set; }
    /// <summary>
    /// Nullable, so a property with no configuration is tied only to the document.
    /// </summary>
    public int? ConfigurationId { get; set; }
    [ForeignKey("ConfigurationId")]
    public virtual Configuration Configuration { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }
    public string Value { get; set; }
    public string LinkedTo { get; set; }
    /// <summary>
    /// Nullable, so null is a third state besides true and false.
    /// </summary>
    public bool? Processed { get; set; }
  }
}
