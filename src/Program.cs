using System;
using ECU_INTERFACE.classes;

namespace ECU_INTERFACE
{
    static class Program
    {
        static int Main(string[] args)
        {
            // The remote shutdown check runs before anything else, so a shut-down program prints
            // only one line and exits with 1.
            net_kontrol kontrol = new net_kontrol();
            if (kontrol.uzaktan_kapatildimi_incele())
            {
                Console.WriteLine("The vendor has shut this program down remotely.");
                return 1;
            }
            Console.WriteLine("Opened remotely by the vendor: " + (kontrol.sistem_uzaktan_acildimi() ? "yes" : "no"));

            Language_pack dil = new Language_pack();
            if (args.Length > 0)
            {
                // Convert.ToInt32 throws on a non-numeric argument; the tests show out-of-range
                // numbers such as 9 or -1 give Turkish.
                dil.Set_system_language(Convert.ToInt32(args[0]));
            }
            for (int numara = 0; numara < 600; numara++)
            {
                string yazi = dil.secilen_dile_gore_string_ver(numara);
                // Numbers without a text in the chosen language return null and are left out.
                if (yazi != null)
                {
                    Console.WriteLine(numara + "\t" + yazi);
                }
            }
            return 0;
        }
    }
}
