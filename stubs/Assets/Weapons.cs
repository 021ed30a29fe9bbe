// Stand-in for the weapon asset's launcher: firing counts a round; no projectile is simulated.
using UnityEngine;

namespace UltraReal.WeaponSystem
{
    public class UltraRealLauncherBase : MonoBehaviour
    {
        public int roundsFired;

        public void Fire()
        {
            roundsFired++;
        }
    }
}
