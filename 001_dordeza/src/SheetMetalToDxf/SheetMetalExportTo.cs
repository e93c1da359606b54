/*
 * Names three export formats: DXF and two STEP application protocols.
 */
namespace dordeza.SheetMetalToDxf
{
    public enum SheetMetalExportTo
    {
        DXF,
        Step214,
        Step203
    }
}
