using UnityEngine;
using Balance;

/// <summary>
/// Refills tickets one per TIME_BETWEEN_ITEMS seconds up to MAX_ITEMS_SAVED, and keeps a second
/// chronometer for the unlimited-ticket period.
/// </summary>
public class ManagerTickets : Singleton<ManagerTickets>, ITimeable
{
    public int TIME_BETWEEN_ITEMS;
    public int MAX_ITEMS_SAVED;
    public ChronometerItemsController chronoTickets;
    public ChronometerItemsController chronoTicketsIllimited;

    public delegate void TicketsAvaliableCallBack();
    public static event TicketsAvaliableCallBack OnTicketsAvaliable;

    public delegate void TicketsIlimitedEndCallBack();
    public static event TicketsIlimitedEndCallBack OnTicketsIlimitedEnd;

    private string TAG = "ManagerTickets";

    private string KEY_PLAYER_PREFS
    {
        get
        {
            return (Application.bundleIdentifier + "_ManagerTickets");
        }
    }

    void Start()
    {
        Load();
    }

    void OnEnable()
    {
        // New day restarts the unlimited chronometer; auto-load and stop-save keep both
        // chronometers in step with stored prefs.
        ManagerTime.OnNewDay += OnNewDay;
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable()
    {
        ManagerTime.OnNewDay -= OnNewDay;
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    private void OnNewDay()
    {
        chronoTicketsIllimited.Reload();
    }

    /// <summary>
    /// Receives either a one-second tick or the whole time spent away in one call.
    /// </summary>
    public void AddTime(double timeAmount)
    {
        // Cronometro que decide generar tickets ilimitados
        if (chronoTicketsIllimited.AddTime(timeAmount) && OnTicketsIlimitedEnd != null)
        {
            OnTicketsIlimitedEnd();
        }

        if (Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= MAX_ITEMS_SAVED)
        {
            // Si ya estamos llenos, no permitimos añadir tiempo (y por lo tanto, no admimos tickets)
            return;
        }

        // Si la cantidad de tiempo es mayor a uno...
        if (timeAmount > 1)
        {
            Logger.Log(TAG, "Ha pasado mucho tiempo y calculamos cuantos tickets tocan de acuerdo al tiempo pasado");
            // Calculamos cuantos tickets tocan de acuerdo al tiempo pasado
            int itemsQuantity = (int)(timeAmount / TIME_BETWEEN_ITEMS);

            // Si itemsQuantity es mayor a cero quiere decir que paso un tiempo considerable y que se
            // tienen que dar tickets, pero puede que haya tiempo sobrante (en cuyo caso se da como ticket valido)
            if (itemsQuantity > 0)
            {
                Logger.Log(TAG, "itemsQuantity: " + itemsQuantity);

                // Calculamos el resto de tiempo
                double timeLeft = timeAmount - TIME_BETWEEN_ITEMS * itemsQuantity;

                // Si el tiempo que queda puede mas que en el cronometro actual significa que
                // se ha completado el que estaba avanzado
                if (chronoTickets.AddTime(timeLeft))
                {
                    // Leftover time that finishes the running chronometer adds one more ticket,
                    // e.g. 4 becomes 5.
                    itemsQuantity++;
                    Logger.Log(TAG, "Añadimos un ticket mas en caso de que el resto del tiempo permita regenerar la que llevo: " + itemsQuantity);
                }

                // Recalculamos la cantidad total de tickets y si por cosas del tiempo se sobrepasa de la cantidad 
                // maxima de tickets, recalculamos
                if (Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) + itemsQuantity > MAX_ITEMS_SAVED)
                {
                    Logger.Log(TAG, "Excedemos en el numero de tickets que podemos dar: " + itemsQuantity);
                    // Clamps the grant so the balance lands exactly on the cap.
                    itemsQuantity = MAX_ITEMS_SAVED - Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
                }

                // Damos el giving con la cantidad final de tickets que podemos dar
                Logger.Log(TAG, "Giving after Clamp: " + itemsQuantity);
                Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, itemsQuantity);
                if (OnTicketsAvaliable != null)
                {
                    OnTicketsAvaliable();
                }
            }
            else // El tiempo que paso no es suficiente para regenerar un ticket completo pero si se debe tomar en cuenta
            {
                Logger.Log(TAG, "Ha pasado largo tiempo pero no el suficiente para incrementar ticktes");
                if (chronoTickets.AddTime(timeAmount))
                {
                    Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, 1);
                    if (OnTicketsAvaliable != null)
                    {
                        OnTicketsAvaliable();
                    }
                }
            }
        }
        else // Si el tiempo es menor o igual a 1, lo añadimos al cronometro
        {
            if (chronoTickets.AddTime(timeAmount))
            {
                Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, 1);
                if (OnTicketsAvaliable != null)
                {
                    OnTicketsAvaliable();
                }
            }
        }

        // Si el balance de tickets no esta lleno y el cronometro esta disponible, lo reiniciamos
        if (Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) < MAX_ITEMS_SAVED && chronoTickets.data.isAvailable)
        {
            chronoTickets.Reload();
        }

        int ticketsAvaliable = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
        // The minus one accounts for the ticket already counting down in chronoTickets. Example:
        // cap 5, balance 2, 300 s left gives 300 + 2 × 600 = 1500 s.
        float ticketsMissing = MAX_ITEMS_SAVED - ticketsAvaliable - 1;
        Singleton<LocalNotificationsManager>.instance.notificacionTickets.timeLeft = (float)chronoTickets.data.timeLeft + ticketsMissing * TIME_BETWEEN_ITEMS;
    }

    void OnStopSave(bool mustStopToSave)
    {
        chronoTickets.StopSave(mustStopToSave);
        chronoTicketsIllimited.StopSave(mustStopToSave);
    }

    /// <summary>
    /// Reads the interval and cap from the economy data before the chronometers are built, because
    /// both chronometers take TIME_BETWEEN_ITEMS.
    /// </summary>
    void Load()
    {
        TIME_BETWEEN_ITEMS = Singleton<EconomyManager>.instance.ticketsDAO.GetTimeBetweenTickets();
        MAX_ITEMS_SAVED = Singleton<EconomyManager>.instance.ticketsDAO.GetMaxTicketsHold();
        chronoTickets = new ChronometerItemsController(KEY_PLAYER_PREFS, TIME_BETWEEN_ITEMS, 0);

        chronoTicketsIllimited = new ChronometerItemsController(KEY_PLAYER_PREFS + "_ILIMITED", TIME_BETWEEN_ITEMS, 0);
        chronoTickets.Load(true);
        chronoTicketsIllimited.Load(false);
    }

    public double TimeToCompleteAllTickets()
    {
        return chronoTickets.data.timeLeft + TIME_BETWEEN_ITEMS * (MAX_ITEMS_SAVED - Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) - 1);
    }

    public void GiveAll()
    {
        if (hasAllTicket())
        {
            return;
        }

        int ticketsQuantity = MAX_ITEMS_SAVED - Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
        if (ticketsQuantity > 0)
        {
            Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, ticketsQuantity);
        }
    }

    /// <summary>
    /// A grant that would pass the cap is reduced to filling up to it, so the balance never exceeds
    /// MAX_ITEMS_SAVED through this path.
    /// </summary>
    public void Give(int amount)
    {
        if (hasAllTicket())
        {
            return;
        }

        int ticketsAmount = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) + amount;
        if (ticketsAmount <= MAX_ITEMS_SAVED)
        {
            Singleton<ManagerBilling>.instance.Give(CurrencyType.TICKET_CURRENCY, amount);
        }
        else
        {
            GiveAll();
        }
    }

    public bool hasAllTicket()
    {
        return Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= MAX_ITEMS_SAVED;
    }

    public bool hasIlimitedTicket()
    {
        return chronoTicketsIllimited.data.timeLeft > 0;
    }

    /// <summary>
    /// While the unlimited period runs, the action executes with no ticket spent.
    /// </summary>
    public void UseTicket(DoPurchase doAction)
    {
        // Si contamos con cronometro de tickets ilimitados, no buscamos mas
        if (hasIlimitedTicket())
        {
            doAction();
        }
        else
        {
            Singleton<ManagerBilling>.instance.Buy(doAction, new Price(1, CurrencyType.TICKET_CURRENCY));
        }
    }
}
