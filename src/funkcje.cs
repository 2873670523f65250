/*
 * Exposes, as a COM+ serviced component, calls to a SOAP gateway in a test or production variant,
 * chosen by the bramka argument. Two methods decode a Base64 document and submit it, signed via
 * sendDocument or unsigned via sendUnsignDocument, and return the reference id and status as a
 * short tag string. edek takes a reference id, such as one returned by those methods, and asks the
 * same gateway for the UPO and its status. Exceptions inside the service calls are shown in
 * message boxes rather than thrown, so callers get empty or default results on failure.
 */
using System;
using System.Windows.Forms;
using System.EnterpriseServices;
using System.Security.Cryptography.X509Certificates;

namespace taldavo
{
    /// <summary>
    /// Deriving from ServicedComponent lets Enterprise Services host this class as a COM+
    /// component.
    /// </summary>
    public class funkcje : ServicedComponent
    {
        private static System.Net.Security.RemoteCertificateValidationCallback oldValidationHandlersslPolicyErrors;
        private static System.Net.Security.RemoteCertificateValidationCallback oldValidationHandlersslPolicyErrors1;
        private static System.Net.Security.RemoteCertificateValidationCallback oldValidationHandlersslPolicyErrors2;
        /// <summary>
        /// Caption for every error message box shown by the gateway methods.
        /// </summary>
        string messagebox_taldavo = "Aplikacja Taldavo";

        public string wersja()
        {//wersja dll-a.
            // Fixed text returned to callers that need to check which build of the component is
            // loaded.
            const string ver = "1.1.0";
            return ver;
        }

        public string wyslij_deklaracje_podpis(string bramka,string xml, string certyfikat = "")
        {
            string refId = "";
            string status = "";
            // ServicePointManager.SecurityProtocol is process-wide, so this also changes the TLS
            // versions allowed for every other connection in the host process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            // The match is exact and case-sensitive: any other value, including null or "Test",
            // selects the production gateway.
            if (bramka == "test")
            {
                // The certificate is built from the certyfikat argument before the try block, so
                // an exception raised here is not shown in a message box and reaches the caller
                // instead.
                X509Certificate cert = new X509Certificate(certyfikat);
                try
                {
                    mf.bramka.test.GateService srv = new mf.bramka.test.GateService();
                    mf.bramka.test.sendDocument req = new mf.bramka.test.sendDocument();
                    // The xml argument must already be Base64 text. Invalid input throws a
                    // FormatException, which is caught below, and the result then carries empty
                    // refid and status values.
                    byte[] xml64 = Convert.FromBase64String(xml);
                    req.document = xml64;
                    mf.bramka.test.sendDocumentResponse resp = srv.sendDocument(req);
                    refId = resp.refId;
                    status = resp.status.ToString();

                }
                catch (Exception e)
                {
                    // The test path shows two boxes, the short message and then the full exception
                    // text with its stack trace.
                    MessageBox.Show(e.Message, messagebox_taldavo);
                    MessageBox.Show(e.ToString(), messagebox_taldavo);
                }

            }
            else
            {//nie test-> wtedy produkcja.
                try
                {
                    mf.bramka.GateService srv = new mf.bramka.GateService();
                    mf.bramka.sendDocument req = new mf.bramka.sendDocument();
                    byte[] xml64 = Convert.FromBase64String(xml);
                    req.document = xml64;
                    mf.bramka.sendDocumentResponse resp = srv.sendDocument(req);
                    refId = resp.refId;
                    status = resp.status.ToString();

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, messagebox_taldavo);
                }
            }
            // The values are concatenated without escaping. For example, refId "abc" with status 5
            // gives "<refid>abc</refid><status>5</status>", and a failed call gives
            // "<refid></refid><status></status>".
            string schowek = "<refid>" + refId + "</refid>" + "<status>" + status + "</status>";

            return schowek;

        }
        /// <summary>
        /// Mirrors wyslij_deklaracje_podpis step for step, but calls sendUnsignDocument, and its
        /// test path shows only the short error message.
        /// </summary>
        public string wyslij_deklaracje(string bramka, string xml, string certyfikat = "")
        {
            string refId = "";
            string status = "";
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            if (bramka == "test")
            {
                X509Certificate cert = new X509Certificate(certyfikat);
                try
                {
                    mf.bramka.test.GateService srv = new mf.bramka.test.GateService();
                    mf.bramka.test.sendUnsignDocument req = new mf.bramka.test.sendUnsignDocument();
                    byte[] xml64 = Convert.FromBase64String(xml);
                    req.document = xml64;
                    mf.bramka.test.sendUnsignDocumentResponse resp = srv.sendUnsignDocument(req);
                    refId = resp.refId;
                    status = resp.status.ToString();

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, messagebox_taldavo);
                }

            }
            else
            {//nie test-> wtedy produkcja.
                try
                {
                    mf.bramka.GateService srv = new mf.bramka.GateService();
                    mf.bramka.sendUnsignDocument req = new mf.bramka.sendUnsignDocument();
                    byte[] xml64 = Convert.FromBase64String(xml);
                    req.document = xml64;
                    mf.bramka.sendUnsignDocumentResponse resp = srv.sendUnsignDocument(req);
                    refId = resp.refId;
                    status = resp.status.ToString();

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, messagebox_taldavo);
                }
            }
            string schowek = "<refid>" + refId + "</refid>" + "<status>" + status + "</status>";

            return schowek;
        }
        /// <summary>
        /// Returns "0" if the service call or the response handling throws, and otherwise returns
        /// an XML tail built from the UPO, status and statusOpis of the gateway response.
        /// </summary>
        public string edek(string bramka, string referencja, string certyfikat = "")
        {
            string odp = "0";
            string xml1 = "";
            string status = "";
            string statusOpis = "";
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            if (bramka == "test")
            {
                X509Certificate cert = new X509Certificate(certyfikat);
                try
                {
                    mf.bramka.test.GateService srv = new mf.bramka.test.GateService();
                    mf.bramka.test.requestUPO req = new mf.bramka.test.requestUPO();
                    req.refId = referencja;
                    mf.bramka.test.requestUPOResponse resp = srv.requestUPO(req);
                    xml1 = "";
                    // When the response has no UPO, xml1 stays empty, so the upo element is
                    // omitted below and only the status parts are returned.
                    if (resp.upo != null) {
                        xml1 = resp.upo.ToString();
                    }
                    status = resp.status.ToString();
                    // A null statusOpis makes this ToString call throw. The catch block then
                    // leaves odp at "0".
                    statusOpis = resp.statusOpis.ToString();
                    if (xml1 != "")
                    {
                        xml1 = "<ns:upo>" + xml1;
                        xml1 += "</ns:upo>";
                    }
                    // Only closing tags for the response, body and envelope are appended, not
                    // their opening tags. For example, a null upo with status 5 and statusOpis "x"
                    // yields "<ns:status>5</ns:status><ns:statusOpis>x</ns:statusOpis>" followed
                    // by those three closing tags.
                    xml1 += "<ns:status>" + status + "</ns:status><ns:statusOpis>" + statusOpis + "</ns:statusOpis></ns:requestUPOResponse></soapenv:Body></soapenv:Envelope>";
                    odp = xml1;

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, messagebox_taldavo);
                }

            }
            else
            {//nie test-> wtedy produkcja.
                try
                {
                    mf.bramka.GateService srv = new mf.bramka.GateService();
                    mf.bramka.requestUPO req = new mf.bramka.requestUPO();
                    req.refId = referencja;
                    mf.bramka.requestUPOResponse resp = srv.requestUPO(req);
                    xml1 = "";
                    if (resp.upo != null) {
                        xml1 = resp.upo.ToString();
                    }
                    status = resp.status.ToString();
                    statusOpis = resp.statusOpis.ToString();
                    if (xml1 != "")
                    {
                        xml1 = "<ns:upo>" + xml1;
                        xml1 += "</ns:upo>";
                    }
                    xml1 += "<ns:status>" + status + "</ns:status><ns:statusOpis>" + statusOpis + "</ns:statusOpis></ns:requestUPOResponse></soapenv:Body></soapenv:Envelope>";
                    odp = xml1;

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, messagebox_taldavo);
                }
            }
            return odp;
        }
        /// <summary>
        /// Builds a gps object from the given address and returns only after its ShowDialog call
        /// returns.
        /// </summary>
        public void gps(string adres)
        {
            gps gps = new gps(adres);
            gps.ShowDialog();
        }
    }
}
