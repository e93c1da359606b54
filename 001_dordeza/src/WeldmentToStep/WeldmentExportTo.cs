/*
 * Names three export formats: two STEP application protocols and Parasolid.
 */
namespace dordeza.WeldmentToStep
{
    public enum WeldmentExportTo
    {
        Step214,
        Step203,
        Parasolid
    }
}
