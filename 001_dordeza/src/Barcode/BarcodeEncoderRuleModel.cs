/*
 * Holds one barcode rule: the custom property to read, the encoder to apply and the property to
 * write, and encodes a value with that encoder.
 */
using System;

namespace dordeza.Barcode
{
    public class BarcodeEncoderRuleModel
    {
        public BarcodeEncoderRuleModel()
        {
        }

        public string FromVariable { get; set; }

        public BarcodeEncoder BarcodeEncoderType { get; set; }

        public string ToVariable { get; set; }

        public override string ToString()
        {
            return String.Format("{0}->{1}->{2}", FromVariable, BarcodeEncoderType, ToVariable);
        }

        /// <summary>
        /// Only Code128 is handled; any other encoder type throws NotSupportedException.
        /// </summary>
        public string Encode(string source)
        {
            if (BarcodeEncoderType == BarcodeEncoder.Code128)
            {
                return BarcodeConverter128.StringToBarcode(source);
            }
            else throw new NotSupportedException("Not supported converter type!");
        }
    }
}
