/*
 * Transfers money, ammunition or fuel from the caller to another player chosen by username.
 * Execute first requires PoderCombatir to allow the caller to act. It then checks the "dar"
 * cooldown in MultiplesColisiones, the argument count, the target's presence, and that the
 * accounts share neither IPUser nor MachineId. The item word in Params[2] selects a branch that
 * parses Params[3], checks the giver's stock and the receiver's cap, and announces via Juego.Chat.
 * Both sides are then updated through ActualizarCreditos, GuardarArmas or GuardarAutos. Once a
 * target is accepted, the 15-unit cooldown is armed whatever the branch outcome.
 */
using System;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class DarComando : IChatCommand
    {
        public string PermissionRequired => "comando_general_dar";

        public string Parameters => "%usuario% %objeto% %cantidad%";

        public string Description => "Dar algun objeto.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {

            // When PoderCombatir returns false the command ends here without a whisper of its own
            // and without touching the cooldown.
            if (!Session.GetRoleplay().PoderCombatir()) return;

            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("dar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("dar", 0);
            }

            if (checked(Session.GetRoleplay().MultiplesColisiones["dar"]) > 0)
            {
                Session.SendWhisper("Relajate! [" + checked(Session.GetRoleplay().MultiplesColisiones["dar"]) + "/15]", 1);
                return;
            }

            // Four entries are needed: the username in Params[1], the item word in Params[2] and
            // the amount in Params[3].
            if (Params.Length != 4)
            {
                Session.SendWhisper("El uso de este comando es - :dar %usuario% %objeto% %cantidad%", 1);
                return;
            }
            
            // After the length check both ternaries take the Params branch; the guard below stops
            // a blank username or item word.
            string text = (Params.Length >= 1) ? Params[1] : "";
            string text2 = (Params.Length >= 2) ? Params[2] : "";

            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2)) return;

            int CantidadSelected;
            GameClient Usuario = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
            // A null target only gets a whisper. A target matching the caller on IPUser or on
            // MachineId is refused, so a transfer needs both values to differ.
            if (Usuario == null)
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
            } else if (Session.GetHabbo().IPUser == Usuario.GetHabbo().IPUser || Session.GetHabbo().MachineId == Usuario.GetHabbo().MachineId)
            {
                Session.SendWhisper("Error de duplicación de cuentas.");
            }
            else
                {
                    // The item word is lowercased, so "Dinero" and "dinero" reach the same branch;
                    // each group of case labels shares one branch.
                    switch (text2.ToLower())
                    {
                    
                    // Dinero.
                    case "dinero":
                    case "billetes":
                    case "creditos":
                        if (int.TryParse(Params[3], out CantidadSelected))
                            {
                            // Amounts below 1 leave the switch silently, though the cooldown is
                            // still armed after it.
                            if (CantidadSelected < 1) break;
                            if (Session.GetHabbo().Credits < CantidadSelected) {
                                Session.SendWhisper("No tienes el dinero suficiente.", 1);
                            }
                            else
                            {
                                Juego.Chat(Session, "*abre su billetera y le da " + CantidadSelected + " billetes a " + Usuario.GetHabbo().Username + "*", 14);

                                // Giving 50 from a wallet of 120 leaves the giver at 70; each
                                // side's ActualizarCreditos runs after its own change.
                                Session.GetHabbo().Credits -= CantidadSelected;
                                Session.GetRoleplay().ActualizarCreditos();

                                Usuario.GetHabbo().Credits += CantidadSelected;
                                Usuario.GetRoleplay().ActualizarCreditos();
                        }
                        }
                        else
                            {
                            Session.SendWhisper("La cantidad es invalida");
                            }
                            break;
                        


                        // Municion
                        case "balas":
                        case "municion":
                        // Both players must have an ArmaEquipada with the same Arma value;
                        // otherwise the switch is left with a whisper.
                        if (Session.GetRoleplay().ArmaEquipada == null || Usuario.GetRoleplay().ArmaEquipada == null)
                        {
                            Session.SendWhisper("Tu o el usuario no tiene equipada un arma.", 1);
                            break;
                        } else if (Session.GetRoleplay().ArmaEquipada.Arma != Usuario.GetRoleplay().ArmaEquipada.Arma)
                        {
                            Session.SendWhisper("Tu y el usuario no tiene equipada la misma arma.", 1);
                            break;
                        }
                        if (int.TryParse(Params[3], out CantidadSelected))
                        {
                            if (CantidadSelected < 1) break;
                            // Only BalasInv, the carried reserve, is checked and moved;
                            // BalasCartucho is left as it is.
                            if (Session.GetRoleplay().ArmaEquipada.BalasInv < CantidadSelected)
                            {
                                Session.SendWhisper("No tienes la municion suficiente.", 1);
                            }
                            else
                            {
                                // The receiver's reserve is capped at 500: with 480 carried,
                                // giving 30 would reach 510 and is refused, while giving 20
                                // reaches exactly 500 and is allowed.
                                if((Usuario.GetRoleplay().ArmaEquipada.BalasInv >= 500)|| ((checked(Usuario.GetRoleplay().ArmaEquipada.BalasInv + CantidadSelected) > 500)))
                                {
                                    Session.SendWhisper("El arma del usuario ya tiene el maximo de balas en inventario.", 1);
                                    break;
                                }
                                Juego.Chat(Session, "*abre su mochila y le da " + CantidadSelected + " de municion a " + Usuario.GetHabbo().Username + "*", 14);

                                // Each side's weapon is saved through GuardarArmas right after its
                                // own count changes.
                                Session.GetRoleplay().ArmaEquipada.BalasInv -= CantidadSelected;
                                Session.GetRoleplay().GuardarArmas(Session.GetRoleplay().ArmaEquipada);

                                Usuario.GetRoleplay().ArmaEquipada.BalasInv += CantidadSelected;
                                Usuario.GetRoleplay().GuardarArmas(Usuario.GetRoleplay().ArmaEquipada);
                            }
                        }
                        else
                        {
                            Session.SendWhisper("La cantidad es invalida");
                        }
                        break;



                        // Combustible
                        case "gasolina":
                        case "combustible":
                        // Both players need an AutoEquipado; only the Combustible values are
                        // compared below.
                        if (Session.GetRoleplay().AutoEquipado == null || Usuario.GetRoleplay().AutoEquipado == null)
                        {
                            Session.SendWhisper("Tu o el usuario no estan usando un auto.", 1);
                            break;
                        }
                        if (int.TryParse(Params[3], out CantidadSelected))
                        {
                            if (CantidadSelected < 1) break;
                            if (Session.GetRoleplay().AutoEquipado.Combustible < CantidadSelected)
                            {
                                Session.SendWhisper("No tienes el combustible suficiente.", 1);
                            }
                            else
                            {
                                // The receiver's tank is capped at 100: at 90, giving 15 would
                                // reach 105 and is refused, while giving 10 fills it to exactly
                                // 100.
                                if ((Usuario.GetRoleplay().AutoEquipado.Combustible >= 100) || ((checked(Usuario.GetRoleplay().AutoEquipado.Combustible + CantidadSelected) > 100)))
                                {
                                    Session.SendWhisper("El automovil del usuario ya tiene tanque lleno.", 1);
                                    break;
                                }
                                Juego.Chat(Session, "*saca combustible de su automovil y le pone " + CantidadSelected + " al automovil de " + Usuario.GetHabbo().Username + "*", 14);

                                // Fuel leaves the giver's car and enters the receiver's, each
                                // saved with GuardarAutos after its change.
                                Session.GetRoleplay().AutoEquipado.Combustible -= CantidadSelected;
                                Session.GetRoleplay().GuardarAutos(Session.GetRoleplay().AutoEquipado);

                                Usuario.GetRoleplay().AutoEquipado.Combustible += CantidadSelected;
                                Usuario.GetRoleplay().GuardarAutos(Usuario.GetRoleplay().AutoEquipado);
                            }
                        }
                        else
                        {
                            Session.SendWhisper("La cantidad es invalida");
                        }
                        break;



                        // Unknown item words get a usage whisper and still arm the cooldown.
                        default:
                            Session.SendWhisper("Uso del comando - :dar %usuario% %dinero/municion/combustible% %cantidad%", 1);
                            break;
                    
                    }

                    // Reached after every branch, including invalid amounts and refusals, since
                    // each break only leaves the switch.
                    Session.GetRoleplay().MultiplesColisiones["dar"] = 15;
                    Session.GetRoleplay().CheckingMultiCooldown = true;
                }
        }
    }
}
