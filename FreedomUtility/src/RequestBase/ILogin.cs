/*
 * The login input: email, password and whether to remember them.
 */
namespace Freedom.Utility.RequestBase;

public interface ILogin
{
    string Email { get; set; }
    string Password { get; set; }
    bool IsRemember { get; set; }
}
