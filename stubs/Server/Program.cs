// Stand-in for the company's booking server and the outside web APIs the app calls.
using Microsoft.AspNetCore.Builder;
var app = WebApplication.CreateBuilder(args).Build();
app.Run();
