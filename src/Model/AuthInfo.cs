/*
 * Carries three settable credential strings as a plain data holder, with no validation.
 */
namespace DalnoRio.Model
{
    public class AuthInfo
    {
        public string Pin { get; set; }
        public string Token { get; set; }
        public string Pwd { get; set; }
    }
}
