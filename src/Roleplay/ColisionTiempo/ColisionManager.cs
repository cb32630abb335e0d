/*
 * Advances one session's cooldowns by one step each time it is called; Colision calls it about
 * once a second. It handles the single CoolDown counter and every entry of MultiplesColisiones.
 */
using System.Collections.Generic;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Items;

namespace Plus.HabboHotel.Roleplay.ColisionTiempo
{
    class ColisionManager
    {
        /// <summary>
        /// CoolDown counts down to zero, and CheckingCoolDown is cleared on the first tick where
        /// the counter is already zero. Starting from 2, the counter goes 2 to 1 to 0 over two
        /// ticks, and the flag clears on the third.
        /// </summary>
        public static void CooldownTick(GameClients.GameClient Session)
        {

            // Throws if the session has no roleplay object; Colision logs that and re-arms its
            // timer.
            if (Session.GetRoleplay().CoolDown > 0)
            {
                Session.GetRoleplay().CoolDown--;
            }
            else
            {
                Session.GetRoleplay().CheckingCoolDown = false;
            }


            // The keys are copied into a separate list, so the values can be decremented while
            // iterating the copy rather than the dictionary's own key collection.
            List<string> Keys = new List<string>();

            lock (Session.GetRoleplay().MultiplesColisiones.Keys)
            {


                foreach (string col in Session.GetRoleplay().MultiplesColisiones.Keys)
                {
                    Keys.Add(col);
                }

                lock (Keys)
                {
                    foreach (string col2 in Keys)
                    {
                        if (Session.GetRoleplay().MultiplesColisiones[col2] > 0)
                        {
                            Session.GetRoleplay().MultiplesColisiones[col2]--;
                        }
                        else
                        {
                            // CheckingMultiCooldown is cleared as soon as any single entry sits at
                            // zero, even while other entries are still counting down.
                            Session.GetRoleplay().CheckingMultiCooldown = false;
                        }
                    }
                }
            }
        }
    }
}
