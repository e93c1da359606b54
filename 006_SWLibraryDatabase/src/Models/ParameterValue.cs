/*
 * Entity for the value one Parameter takes in one Configuration, joined through required
 * ParameterId and ConfigurationId foreign keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SWLibraryDatabase.Models
{
  public class ParameterValue
  {
    [ForeignKey("Parameter")]
    public int ParameterId { get; set; }
    public Parameter Parameter { get; set; }
    [ForeignKey("Configuration")]
    public int ConfigurationId { get; set; }
    public Configuration Configuration { get; set; }
    public string Value { get; set; }
  }
}
