// Stand-in for the program's sign-in: signs any given user name in with the cookie scheme.
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;

namespace AspCore_Lorrotec_Erp_RestApi.Controllers
{
    public class AccountController : Controller
    {
        [Route("Account/Login"), HttpPost]
        public async Task<IActionResult> Login(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                return BadRequest();
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, userName) }, CookieAuthenticationDefaults.AuthenticationScheme);
            await HttpContext.SignInAsync(new ClaimsPrincipal(identity));
            return Ok();
        }
    }
}
