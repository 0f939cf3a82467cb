// Stand-in for the AppC Cloud ad SDK's AppCCloud (not the real SDK): appCPlayer only declares one;
// no ads are shown.
public class AppCCloud
{
}
