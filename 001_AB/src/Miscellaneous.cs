// The namespace CUIUserPolicyNotification names in its using lines; it takes nothing from it.
namespace Miscellaneous
{
}
