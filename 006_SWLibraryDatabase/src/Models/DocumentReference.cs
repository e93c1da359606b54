/*
 * Entity for one file referenced by a stored document, keeping the absolute path as recorded plus
 * a normalized path split into directory and file name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
  public class DocumentReference
  {
    [Key]
    public int Id { get; set; }
    [ForeignKey(nameof(Document))]
    public int DocumentId { get; set; }
    public SWDocument Document { get; set; }
    public string ReferenceAbsolutePath { get; set; }
    public string NormalizedPath { get; set; }        
    public string Dir { get; set; }
    public string Filename { get; set; }
    public bool? IsInPdm { get; set; }

    public bool? RefNameExistIndoc { get; set; }

    /// <summary>
    /// Not mapped, so these flags live only in memory and are lost when the row is reloaded.
    /// </summary>
    [NotMapped]
    public ReferenceFlags Flags {get;set;}


  }
}
