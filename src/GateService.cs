using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace taldavo.mf.bramka
{
    /// <summary>
    /// SOAP client proxy for the production e-Deklaracje gateway (document/literal, bare), as a web
    /// reference writes it; only the operations and members that funkcje uses.
    /// </summary>
    [WebServiceBinding(Name = "GateServiceSoap", Namespace = GateService.Ns)]
    public class GateService : SoapHttpClientProtocol
    {
        public const string Ns = "https://bramka.e-deklaracje.mf.gov.pl/xsd";

        public GateService()
        {
            Url = global::taldavo.Properties.Settings.Default.taldavo_mf_bramka_GateService;
        }

        [SoapDocumentMethod("urn:sendDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendDocumentResponse", Namespace = Ns)]
        public sendDocumentResponse sendDocument([XmlElement(Namespace = Ns)] sendDocument sendDocument)
        {
            return (sendDocumentResponse)Invoke("sendDocument", new object[] { sendDocument })[0];
        }

        [SoapDocumentMethod("urn:sendUnsignDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendUnsignDocumentResponse", Namespace = Ns)]
        public sendUnsignDocumentResponse sendUnsignDocument([XmlElement(Namespace = Ns)] sendUnsignDocument sendUnsignDocument)
        {
            return (sendUnsignDocumentResponse)Invoke("sendUnsignDocument", new object[] { sendUnsignDocument })[0];
        }

        [SoapDocumentMethod("urn:requestUPO", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("requestUPOResponse", Namespace = Ns)]
        public requestUPOResponse requestUPO([XmlElement(Namespace = Ns)] requestUPO requestUPO)
        {
            return (requestUPOResponse)Invoke("requestUPO", new object[] { requestUPO })[0];
        }
    }

    [XmlType(Namespace = GateService.Ns)]
    public class sendDocument
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    [XmlType(Namespace = GateService.Ns)]
    public class sendDocumentResponse
    {
        public string refId;
        public int status;
    }

    [XmlType(Namespace = GateService.Ns)]
    public class sendUnsignDocument
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    [XmlType(Namespace = GateService.Ns)]
    public class sendUnsignDocumentResponse
    {
        public string refId;
        public int status;
    }

    [XmlType(Namespace = GateService.Ns)]
    public class requestUPO
    {
        public string refId;
    }

    [XmlType(Namespace = GateService.Ns)]
    public class requestUPOResponse
    {
        public string upo;
        public int status;
        public string statusOpis;
    }
}
