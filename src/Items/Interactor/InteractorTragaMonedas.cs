/*
 * Runs a slot machine furniture that charges 250 credits per spin and pays out based on random
 * draws. To spin, a player must be off the 10 cooldown and within one tile of base item 77711,
 * must pass the roleplay TragaMonedas check, and must hold 250 credits. Losing spins feed a shared
 * pool in PlusEnvironment.TragaMonedas, which a rare match pays out and empties. After winning the
 * pool, the player gets the fixed prize mayor for that same match until CasinoTiempo passes.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using System;

namespace Plus.HabboHotel.Items.Interactor
{
    class InteractorTragaMonedas : IFurniInteractor
    {
        #region Interactor
        public void OnPlace(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";
            Item.UpdateNeeded = true;
        }

        public void OnRemove(GameClient Session, Item Item)
        {
            Item.ExtraData = "0";
        }

        public void OnTrigger(GameClient Session, Item Item, int Request, bool HasRights)
        {
            var Room = Item.GetRoom().GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);

            var room = Session.GetHabbo().CurrentRoom;

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("traga_monedas_colision"))
                Session.GetRoleplay().MultiplesColisiones.Add("traga_monedas_colision", 0);

            if (Session.GetRoleplay().MultiplesColisiones["traga_monedas_colision"] > 0)
            {
                Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["traga_monedas_colision"] + "/10]");
                return;
            }

            // When the player is too far away, nothing happens and no cooldown starts.
            if (Session.GetRoleplay().DistanciaItem(room, 77711, 1))
            {
                // A false result from TragaMonedas(), or a balance below the bet, returns before
                // any credits are taken or the cooldown is set.
                if (!Session.GetRoleplay().TragaMonedas())
                    return;
                bool premioextra = false;
                // premioextra is true while the current Unix timestamp has not passed
                // CasinoTiempo, that is within 86400 of the player's last pool win. A CasinoTiempo
                // of 0 leaves it false.
                if (Session.GetRoleplay().CasinoTiempo > 0)
                {
                    if (PlusEnvironment.GetUnixTimestamp() <= Session.GetRoleplay().CasinoTiempo)
                    {
                        premioextra = true;
                    }
                }
                int apuesta = 250;

                if (Session.GetHabbo().Credits < apuesta)
                    return;

                Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits - apuesta);
                Session.GetRoleplay().ActualizarCreditos();
                Random num1 = new Random();
                // Random.Next excludes its upper bound, so save, save2 and save5 fall in 1..8, and
                // saveextra and save6 fall in 1..399. save == save2 is checked first and has a 1
                // in 8 chance.
                int    save = num1.Next(1, 9),
                       save2 = num1.Next(1, 9),
                       saveextra = num1.Next(1, 400),
                       save5 = num1.Next(1, 9),
                       save6 = num1.Next(1, 400);
                Roleplay.Juego.Chat(Session, "*pone $" + apuesta + " en la maquina traga momendas*", 11);

                // Payouts are rounded away from zero. With the 250 bet, mayor is 650 and menorr is
                // 400, both added after the 250 has already been taken.
                int mayor = Convert.ToInt32(Math.Round((apuesta * 2.6), 0, MidpointRounding.AwayFromZero));
                int menorr = Convert.ToInt32(Math.Round((apuesta * 1.6), 0, MidpointRounding.AwayFromZero));
                if (save == save2)
                {
                    Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + mayor);
                    Session.GetRoleplay().ActualizarCreditos();
                    Roleplay.Juego.Chat(Session, "*gano $" + mayor + " de la maquina traga monedas*", 6);
                }
                else
                if (save == save5)
                {
                    Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + menorr);
                    Session.GetRoleplay().ActualizarCreditos();
                    Roleplay.Juego.Chat(Session, "*gano $" + menorr + " de la maquina traga monedas*", 6);
                }
                else
                if (saveextra == save6)
                {
                    if (!premioextra)
                    {
                        // The pool win pays the whole shared pool to this player and starts their
                        // 86400 window. The pool is then reset to 0 for everyone.
                        Session.GetRoleplay().CasinoTiempo = Convert.ToInt32(PlusEnvironment.GetUnixTimestamp() + 86400);
                        Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + PlusEnvironment.TragaMonedas);
                        Session.GetRoleplay().ActualizarCreditos();
                        Roleplay.Juego.Chat(Session, "*gano $" + PlusEnvironment.TragaMonedas + " de la maquina traga monedas*", 6);
                        PlusEnvironment.TragaMonedas = 0;
                    }
                    else
                    {
                        Session.GetHabbo().Credits = checked(Session.GetHabbo().Credits + mayor);
                        Session.GetRoleplay().ActualizarCreditos();
                        Roleplay.Juego.Chat(Session, "*gano $" + mayor + " de la maquina traga monedas*", 6);
                    }
                }
                else
                {
                    Roleplay.Juego.Chat(Session, "*no consiguio Premio*", 3);
                    // The pool only grows while it is below 75000. Each losing spin adds the 250
                    // bet, so a pool holding a multiple of 250 stops at exactly 75000.
                    if (PlusEnvironment.TragaMonedas < 75000)
                        PlusEnvironment.TragaMonedas = checked(PlusEnvironment.TragaMonedas + apuesta);
                }
                Session.GetRoleplay().MultiplesColisiones["traga_monedas_colision"] = 10;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }

        public void OnWiredTrigger(Item Item)
        {
        }
        #endregion
    }
}
