/*
 * Runs a one-second tick for each session that counts down the session's roleplay cooldowns
 * through ColisionManager.CooldownTick. The timer fires once and is re-armed after every tick, so
 * ticks never overlap. stopTimer disposes the timer and ends the cycle.
 */
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Items;
using System.Threading;
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.ColisionTiempo
{
    class Colision
    {
        private Timer TimerColisionRol;
        public HabboHotel.Rooms.Room Room;
        private GameClient Session;
        public bool On = false;

        public Colision(GameClient Session)
        {
            this.Session = Session;
            TimerCallback Colision = new TimerCallback(Ticked);
            // A due time of 1000 ms with period -1 makes the timer fire only once; Ticked re-arms
            // it each time.
            TimerColisionRol = new Timer(Colision, null, 1000, -1);
        }

        public static void RegresarUsuario(GameClient Session)
        {

        }

        public void Ticked(object info)
        {
            try
            {
                // A null session stops the timer for good instead of re-arming it.
                if (Session == null)
                {
                    stopTimer();
                    return;
                }

                ColisionManager.CooldownTick(Session);

                // Re-arms after each tick; on an exception the timer is re-armed in the catch.
                TimerColisionRol.Change(1000, -1);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                try
                {
                    // Change throws ObjectDisposedException after stopTimer has run. The exception
                    // is swallowed, so a stopped timer stays stopped.
                    TimerColisionRol.Change(1000, -1);
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
        }

        public void stopTimer()
        {
            TimerColisionRol.Dispose();
        }
    }
}
