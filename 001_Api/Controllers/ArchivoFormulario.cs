/*
 * Lets a Web API action take an uploaded file as a parameter. The binding reads the request body
 * as multipart, picks the part whose Content-Disposition name matches the parameter name, and
 * wraps that part so the action can copy its bytes into a FileStream.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace Total.Api.Controllers
{
    /// <summary>
    /// Archivo recibido en una parte de un formulario multipart/form-data.
    /// </summary>
    public class ArchivoFormulario : IFormFile
    {
        private readonly HttpContent contenido;

        public ArchivoFormulario(HttpContent contenido)
        {
            this.contenido = contenido;
        }

        /// <summary>
        /// Copies the whole part content into the given stream and returns that same stream, typed
        /// as object, rather than a new one.
        /// </summary>
        public async Task<object> CopyToAsync(FileStream stream)
        {
            await contenido.CopyToAsync(stream);
            return stream;
        }
    }

    /// <summary>
    /// Enlaza un parámetro IFormFile con la parte del formulario que lleva su nombre.
    /// </summary>
    public class ArchivoFormularioBinding : HttpParameterBinding
    {
        public ArchivoFormularioBinding(HttpParameterDescriptor descriptor) : base(descriptor) { }

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            var partes = await actionContext.Request.Content.ReadAsMultipartAsync(cancellationToken);
            // Quotes around the sent name are trimmed first. The match is case-sensitive, only the
            // first matching part is used, and with no match the parameter is set to null.
            var parte = partes.Contents.FirstOrDefault(p => p.Headers.ContentDisposition.Name.Trim('"') == Descriptor.ParameterName);
            SetValue(actionContext, parte == null ? null : new ArchivoFormulario(parte));
        }
    }
}
