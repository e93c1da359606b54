/*
 * Entity for one feature of a document, holding a type string, its parameters and an optional
 * owner feature so features can nest.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
  public class PartFeature
  {
    [Key]
    public int Id { get; set; }

    [ForeignKey(nameof(SWDocument))]
    public int DocumentId { get; set; }
    public string FeatureName { get; set; }

    public virtual ICollection<Parameter> Parameters { get; set; } = new List<Parameter>();
    public string Type { get; set; }
    public SWDocument SWDocument { get; set; }

    /// <summary>
    /// Nullable, so a feature with no owner has null here.
    /// </summary>
    [ForeignKey(nameof(OwnerFeature))]
    public int? OwnerFeatureId { get; set; }
    public virtual PartFeature OwnerFeature { get; set; }       

    /// <summary>
    /// Prefixes the feature name with a fixed marker, e.g. FeatureName "Boss1" gives
    /// "$STATE@Boss1".
    /// </summary>
    public string GetStateName()
    {      
      return "$STATE@" + this.FeatureName;
    }

    public override string ToString()
    {
      return this.FeatureName;
    }

    /// <summary>
    /// Parents and Children are self-references kept apart from the single OwnerFeature link.
    /// </summary>
    public virtual ICollection<PartFeature> Parents { get; set; } = new List<PartFeature>();
    public virtual ICollection<PartFeature> Children { get; set; } = new List<PartFeature>();
    
  }
}
