// Stand-in for the DEFIS web service, which can't be had here: it serves the contract of the
// generated proxy (Reference.cs, compiled in by link) on /DefiServerService.svc, and answers
// each stream with a receipt computed from what it receives.
using Defis.ServiceClient.DefiServer;
using Defis.ServiceClient.DefisServiceReference;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null)
{
    builder.WebHost.UseUrls("http://localhost:8733");
}
builder.Services.AddSoapCore();
builder.Services.AddSingleton<IDefiServerService, DefiServerService>();

var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<IDefiServerService>("/DefiServerService.svc", new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
app.Run();
