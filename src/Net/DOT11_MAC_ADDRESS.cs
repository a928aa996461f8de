/*
 * Holds an eight-byte hardware address and renders its first six bytes as two-digit lowercase hex
 * joined by a chosen separator.
 */
namespace Pritebex.Net
{
    public struct DOT11_MAC_ADDRESS
    {
        public byte byte0;
        public byte byte1;
        public byte byte2;
        public byte byte3;
        public byte byte4;
        public byte byte5;
        public byte byte6;
        public byte byte7;

        public override string ToString()
        {
            return Format("-");
        }

        public string Format(string split)
        {
            // Bytes 00,1A,2B,3C,4D,5E with "-" give "00-1a-2b-3c-4d-5e"; byte6 and byte7 are never
            // printed.
            return string.Format("{0:x2}{1}{2:x2}{3}{4:x2}{5}{6:x2}{7}{8:x2}{9}{10:x2}", byte0, split, byte1, split, byte2, split, byte3, split, byte4, split, byte5);
        }
    }

}
