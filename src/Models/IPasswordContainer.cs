/*
 * Read-only access to a password string, with nothing to set it.
 */
namespace Pritebex.Models
{
    public interface IPasswordContainer
    {
        string Password { get; }
    }
}
