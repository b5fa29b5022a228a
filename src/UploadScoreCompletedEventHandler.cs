using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[GeneratedCode("wsdl", "4.0.30319.33440")]
public delegate void UploadScoreCompletedEventHandler(object sender, UploadScoreCompletedEventArgs e);
