using System;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;

namespace ECU_INTERFACE.classes
{
    class net_kontrol
    {
        private bool uzaktan_acildimi()
        {
            string GelenPage = null;
            string Dogrudurk = null;
            Dogrudurk = "REMOTE_CONTROL_TOKEN_PLACEHOLDER";
            try
            {
                WebRequest Istem = WebRequest.Create("http://www.ecu-vendor.example");

                WebResponse Cevap = Istem.GetResponse();   /* Sunucunun cevab覺n覺 al覺yoruz */
                Stream StreamGonder = Cevap.GetResponseStream();
                StreamGonder.ReadTimeout = 100;
                StreamGonder.WriteTimeout = 100;
                byte[] baxx0 = new byte[200];
                StreamGonder.Read(baxx0, 0, Dogrudurk.Length);

                for (int iij = 0; iij < Dogrudurk.Length; iij++)
                {
                    GelenPage += Convert.ToString(Convert.ToChar(baxx0[iij]));
                }
                GelenPage.Trim();
                Cevap.Close();
            }
            catch
            {
                GelenPage = null; 
            }

            if (GelenPage == Dogrudurk)
            {
                return true;
            }
            return false;
        }

        private bool uzaktan_kapatma_aktifmi() {
            string GelenPage = null;
            string Dogrudurk = null;
            Dogrudurk = "REMOTE_CONTROL_TOKEN_PLACEHOLDER";
            try
            {
                WebRequest Istem = WebRequest.Create("http://www.ecu-vendor.example");

                WebResponse Cevap = Istem.GetResponse();   /* Sunucunun cevab覺n覺 al覺yoruz */
                Stream StreamGonder = Cevap.GetResponseStream();
                StreamGonder.ReadTimeout = 100;
                StreamGonder.WriteTimeout = 100;
                byte[] baxx0 = new byte[200];
                StreamGonder.Read(baxx0, 0, Dogrudurk.Length);

                for (int iij = 0; iij < Dogrudurk.Length; iij++)
                {
                    GelenPage += Convert.ToString(Convert.ToChar(baxx0[iij]));
                }
                GelenPage.Trim();
                Cevap.Close();
            }
            catch
            {
                GelenPage = null; 
            }

            if (GelenPage == Dogrudurk)
            {
                return true;
            }
            return false;
        }



        public bool uzaktan_kapatildimi_incele()
        {
            if (uzaktan_kapatma_aktifmi())
            {
                if (uzaktan_kapatma_aktifmi())
                {
                    return true;
                }
            }
            return false;
        }



        public bool sistem_uzaktan_acildimi()
        {
            if (uzaktan_acildimi())
            {
                if (uzaktan_acildimi())
                {
                    return true;
                }
            }
            return false;
        }



    }
}
