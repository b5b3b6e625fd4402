// Stand-in for the Photon client library: two scripts import its namespace and use nothing
// from it.
namespace ExitGames.Client.Photon
{
}
