namespace PDM_API
{
    public class PdmBomCell
    {
        public object Value { get; set; }
        public object ComputedValue { get; set; }
        public string Configuration { get; set; }
        public bool ReadOnly { get; set; }

    }
}
