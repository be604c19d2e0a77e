/*
 * Declares a one-method contract that asynchronously copies content into a given FileStream.
 */
using System.IO;
using System.Threading.Tasks;

namespace Total.Api.Controllers
{
    public interface IFormFile
    {
        Task<object> CopyToAsync(FileStream stream);
    }
}
