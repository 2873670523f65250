/*
 * Exposes three production gateway operations as typed calls: each method wraps its request
 * object, passes it to SoapHttpClientProtocol.Invoke under the operation name, and casts the first
 * returned element to the matching response class. The endpoint is read from the application
 * settings when the proxy is built. Submission replies carry a reference id and a numeric status,
 * and the receipt query sends that id back to get the receipt text, its status and a description.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace taldavo.mf.bramka
{
    /// <summary>
    /// SOAP client proxy for the production e-Deklaracje gateway (document/literal, bare), as a web
    /// reference writes it; only the operations and members that funkcje uses.
    /// </summary>
    [WebServiceBinding(Namespace = "https://bramka.e-deklaracje.mf.gov.pl/xsd")]
    [SoapDocumentService(Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
    public class GateService : SoapHttpClientProtocol
    {
        public GateService()
        {
            // Read once, here, so a later change to the setting reaches only proxies constructed
            // after it.
            Url = global::taldavo.Properties.Settings.Default.taldavo_mf_bramka_GateService;
        }

        [SoapDocumentMethod]
        [return: XmlElement("sendDocumentResponse")]
        public sendDocumentResponse sendDocument(sendDocument sendDocument)
        {
            // With bare parameters the request object forms the whole SOAP body, and the single
            // response comes back as element 0; a SOAP fault is thrown from Invoke rather than
            // returned.
            return (sendDocumentResponse)Invoke("sendDocument", new object[] { sendDocument })[0];
        }

        [SoapDocumentMethod]
        [return: XmlElement("sendUnsignDocumentResponse")]
        public sendUnsignDocumentResponse sendUnsignDocument(sendUnsignDocument sendUnsignDocument)
        {
            return (sendUnsignDocumentResponse)Invoke("sendUnsignDocument", new object[] { sendUnsignDocument })[0];
        }

        [SoapDocumentMethod]
        [return: XmlElement("requestUPOResponse")]
        public requestUPOResponse requestUPO(requestUPO requestUPO)
        {
            return (requestUPOResponse)Invoke("requestUPO", new object[] { requestUPO })[0];
        }
    }

    public class sendDocument
    {
        /// <summary>
        /// Serialized as base64 text in the XML, so callers pass the raw document bytes.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    public class sendDocumentResponse
    {
        public string refId;
        public int status;
    }

    public class sendUnsignDocument
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    public class sendUnsignDocumentResponse
    {
        public string refId;
        public int status;
    }

    public class requestUPO
    {
        public string refId;
    }

    public class requestUPOResponse
    {
        public string upo;
        public int status;
        public string statusOpis;
    }
}
