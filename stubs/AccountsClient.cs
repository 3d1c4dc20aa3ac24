// Stand-in for the sign-in client: only the one instance that the view model asks for.
namespace Ixtelin.Synapse3.Common
{
    public class AccountsClient
    {
        private static readonly AccountsClient instance = new AccountsClient();

        public static AccountsClient Instance()
        {
            return instance;
        }
    }
}
