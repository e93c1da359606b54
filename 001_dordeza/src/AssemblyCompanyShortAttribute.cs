/*
 * Defines an assembly-level attribute that holds one string, set only by a constructor and then
 * read through Value.
 */
using System;

[System.Runtime.InteropServices.ComVisible(false)]
[System.Runtime.InteropServices.Guid("157a1753-71b3-3db8-8b5b-3f4dd77a6a64")]
[AttributeUsage(AttributeTargets.Assembly)]
public class AssemblyCompanyShortAttribute : Attribute
{
    public string Value { get; private set; }

    /// <summary>
    /// Chains to the string constructor with an empty string, so this form leaves Value empty
    /// rather than null.
    /// </summary>
    public AssemblyCompanyShortAttribute() : this("") {}
    public AssemblyCompanyShortAttribute(string value)
    {
        this.Value = value;
    }
}
