/*
 * Derives a number tied to this machine from WMI hardware identifiers, and checks a licence number
 * against a bit-mixing transform of a serial number keyed by that hardware number.
 * GenerateHardwareCode reads a processor ID, falling back to the system product UUID, and the
 * volume serial of drive C. It parses the first seven hex digits of each and XORs them.
 * VerifyVirtualGARRALIA270LicenceCode feeds the serial through ShakeVirtualGARRALIA270 with the
 * hardware code as key and compares the result with the licence. No state is kept between calls.
 */
using System;

namespace virtualsdt270.License
{
    class LicenseEncrypt
    {
        public LicenseEncrypt()
        {
        }

        public void GenerateHardwareCode(out int hwc)
        {
            string cpuId = string.Empty;
            string driveId = string.Empty;
                System.Management.ManagementClass mc1 =
                new System.Management.ManagementClass("win32_processor");
            System.Management.ManagementObjectCollection moc1 = mc1.GetInstances();

            // Only the first processor instance is used; if it reports no ID the loop stops with
            // cpuId still empty, which selects the UUID fallback below.
            foreach (System.Management.ManagementObject mo in moc1)
            {
                if (mo.Properties["processorID"].Value == null) break;
                cpuId = mo.Properties["processorID"].Value.ToString();
                break;
            }

            if (cpuId == string.Empty)
            {
                System.Management.ManagementClass mc11 =
                    new System.Management.ManagementClass("Win32_ComputerSystemProduct");
                System.Management.ManagementObjectCollection moc11 = mc11.GetInstances();

                foreach (System.Management.ManagementObject mo in moc11)
                {
                    if (mo.Properties["UUID"].Value == null) break;

                    cpuId = mo.Properties["UUID"].Value.ToString();
                    break;
                }
            }

            string dl = "C";
                // The drive is addressed by a WMI object path, and Get() loads its properties
                // before VolumeSerialNumber is read.
                System.Management.ManagementObject dsk =
                    new System.Management.ManagementObject(@"win32_logicaldisk.deviceid=" + "\"" + dl + ":" + "\"");
            dsk.Get();
            driveId = dsk["VolumeSerialNumber"].ToString();

            int i1, i2, i3;
            // Seven hex digits are at most 0x0FFFFFFF, so both values parse as non-negative
            // Int32s; an identifier shorter than seven characters makes Substring throw.
            i1 = System.Convert.ToInt32(cpuId.Substring(0, 7), 16);
            i2 = System.Convert.ToInt32(driveId.Substring(0, 7), 16);
            i3 = Shake(i1, i2);

            // The XOR of two values below 2^28 is itself below 2^28, so hwc is non-negative.
            hwc = i3 % 1000000000;
        }

        public bool VerifyVirtualGARRALIA270LicenceCode(int serialNr, int hwc, int licence)
        {
            int seed = serialNr;
            this.ShakeVirtualGARRALIA270(ref seed, hwc);
            if ((seed % 1000000000) == licence)
                return true;
            return false;
        }

        /// <summary>
        /// Two ten-step shift passes, each moving temp one bit left and feeding the XOR of bits 4,
        /// 7 and 17 into bit 0. In the second pass each tapped bit is also XORed with the same bit
        /// of key1, which ties the result to the hardware code. Bits pushed past bit 31 are lost.
        /// Example of the first step for seed 16: bit 4 is 1 and bits 7 and 17 are 0, so d is 1 and
        /// temp becomes 33.
        /// </summary>
        private void ShakeVirtualGARRALIA270(ref int seed, int key1)
        {
            int temp = seed;
            int b1;
            int b2;
            int b3;
            for (int i = 0; i < 10; i++)
            {
                b1 = (temp >> 4) & 1;
                b2 = (temp >> 7) & 1;
                b3 = (temp >> 17) & 1;
                int d = b1 ^ b2 ^ b3;
                temp <<= 1;
                temp += d;
            }

            for (int i = 0; i < 10; i++)
            {
                b1 = ((temp >> 4) & 1) ^ ((key1 >> 4) & 1);
                b2 = ((temp >> 7) & 1) ^ ((key1 >> 7) & 1);
                b3 = ((temp >> 17) & 1) ^ ((key1 >> 17) & 1);
                int d = b1 ^ b2 ^ b3;
                temp <<= 1;
                temp += d;
            }
            seed = Math.Abs(temp);
        }

        /// <summary>
        /// Key2 is combined by XOR, so swapping the two keys gives the same result.
        /// </summary>
        private int Shake(int key1, int key2)
        {
            int hwKey = Math.Abs(key1 ^ key2);
            return hwKey;
        }
    }
}
