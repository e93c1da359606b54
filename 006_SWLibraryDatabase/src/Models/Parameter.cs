/*
 * Entity for one named parameter of a feature, tied to its document and its PartFeature through
 * required foreign keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
  public class Parameter
  {
    [Key]
    public int Id { get; set; }
    [ForeignKey(nameof(Document))]
    public int DocumentId { get; set; }
    public SWDocument Document { get; set; }
    [ForeignKey(nameof(PartFeature))]
    public int FeatureId { get; set; }       
    public PartFeature PartFeature { get; set; }
    public string Name { get; set; }
    public string SelectionName { get; set; }
    public string Type { get; set; }

    /// <summary>
    /// SWDocument has no ToString override, so a loaded Document prints its type name and an
    /// unloaded one prints empty, e.g. "7--D1@Sketch1".
    /// </summary>
    public override string ToString()
    {
      return $"{this.Id}-{this.Document}-{this.SelectionName}";
    }

  }
}
