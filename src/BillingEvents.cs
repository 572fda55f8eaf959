/*
 * Relays billing notifications to the rest of the program through static events, logging each one
 * first. Each on* method writes its name and argument to Logger.Log under TAG, then raises the
 * matching event only if a handler is subscribed. Some methods pass their string on to handlers,
 * while others reduce it to an id, a currency, or no data at all. Nothing here enforces an order
 * of calls; whichever code calls these methods decides the sequence subscribers see.
 */
using UnityEngine;

public class BillingEvents
{
    /// <summary>
    /// Log tag passed as the first argument to every Logger.Log call in this class, so all billing
    /// messages can be filtered under one name.
    /// </summary>
    protected const string TAG = "BillingStoreEvents";

    /// <summary>
    /// C# lets only the declaring class raise an event, and here each event is raised solely by its
    /// matching on* method; subscriptions are static, so they are shared program-wide and stay
    /// until removed.
    /// </summary>
    public static event StoreInitialized OnStoreInitialized;
    public static event StoreInitializedFailed OnStoreInitializedFailed;
    public static event CurrencyBalanceChangedCallBack OnCurrencyBalanceChanged;
    public static event ItemPurchaseStarted OnItemPurchaseStarted;
    public static event ItemInsufficientFundsException OnItemInsufficientFundsException;
    public static event ItemPurchaseFinish OnItemPurchaseFinish;
    public static event ItemMarketPurchaseStarted OnItemMarketPurchaseStarted;
    public static event ItemMarketPurchaseFailed OnItemMarketPurchaseFailed;
    public static event ItemMarketPurchaseUserCancelled OnItemMarketPurchaseUserCancelled;
    public static event ItemMarketPurchaseFinish OnItemMarketPurchaseFinish;
    public static event RestoreTransactionsStart OnRestoreTransactionsStart;
    public static event RestoreTransactionsFailed OnRestoreTransactionsFailed;
    public static event RestoreTransactionsFinished OnRestoreTransactionsFinished;
    public static event RestorePurchaseSuccess OnRestorePurchaseSuccess;
    public static event RestorePurchaseFailed OnRestorePurchaseFailed;
    public static event UnexpectedStoreError OnUnexpectedStoreError;
    public static event RemoveAdsPurchased OnRemoveAdsPurchased;


    /// <summary>
    /// The message is only logged; subscribers are called with no arguments, so they learn that
    /// initialization succeeded but not the message text.
    /// </summary>
    public static void onStoreInitialized(string msg)
    {
        Logger.Log(TAG, "OnStoreInitialized: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnStoreInitialized != null)
        {
            OnStoreInitialized();
        }
    }

    /// <summary>
    /// Unlike the success path, the failure message is forwarded to handlers as well as logged, so
    /// subscribers can show or record the reason.
    /// </summary>
    public static void onStoreInitializedFailed(string msg)
    {
        Logger.Log(TAG, "OnStoreInitializedFailed: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnStoreInitializedFailed != null)
        {
            OnStoreInitializedFailed(msg);
        }
    }


    /// <summary>
    /// The msg text goes to the log only; handlers receive just the currency, e.g.
    /// onCurrencyBalanceChanged("x", CurrencyType.TICKET_CURRENCY) logs both but passes only
    /// TICKET_CURRENCY on.
    /// </summary>
    public static void onCurrencyBalanceChanged(string msg, CurrencyType currency)
    {
        Logger.Log(TAG, "onCurrencyBalanceChanged: " + msg + ", currency: " + currency.ToString(), ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnCurrencyBalanceChanged != null)
        {
            OnCurrencyBalanceChanged(currency);
        }
    }


    public static void onItemPurchaseStarted(string id)
    {
        Logger.Log(TAG, "onItemPurchaseStarted: " + id, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemPurchaseStarted != null)
        {
            OnItemPurchaseStarted(id);
        }
    }

    /// <summary>
    /// price is dereferenced for the log line before the subscriber check, so it must be non-null
    /// even when nobody listens; this call uses the Logger.Log overload without colour and channel
    /// arguments.
    /// </summary>
    public static void onItemInsufficientFundsException(string id,Price price)
    {
        Logger.Log(TAG, "onItemInsufficientFundsException: " + id+", idCurrency:"+price.currency+", amount:"+ price.amount);
        if (OnItemInsufficientFundsException != null)
        {
            OnItemInsufficientFundsException(id,price);
        }
    }

    public static void onItemPurchaseFinish(string id)
    {
        Logger.Log(TAG, "onItemPurchaseFinish: " + id, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemPurchaseFinish != null)
        {
            OnItemPurchaseFinish(id);
        }

    }

    /// <summary>
    /// The four market-purchase methods share one shape: msg is written to the log, while only id
    /// reaches handlers, so subscribers identify the item but never see the store's text.
    /// </summary>
    public static void onItemMarketPurchaseStarted(string msg, string id)
    {
        Logger.Log(TAG, "onItemMarketPurchaseStarted: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemMarketPurchaseStarted != null)
        {
            OnItemMarketPurchaseStarted(id);
        }
    }

    public static void onItemMarketPurchaseFailed(string msg, string id)
    {
        Logger.Log(TAG, "onItemMarketPurchaseFailed: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemMarketPurchaseFailed != null)
        {
            OnItemMarketPurchaseFailed(id);
        }
    }

    public static void onItemMarketPurchaseUserCancelled(string msg, string id)
    {
        Logger.Log(TAG, "onItemMarketPurchaseUserCancelled: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemMarketPurchaseUserCancelled != null)
        {
            OnItemMarketPurchaseUserCancelled(id);
        }
    }

    public static void onItemMarketPurchaseFinish(string msg, string id)
    {
        Logger.Log(TAG, "onItemMarketPurchaseFinish: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnItemMarketPurchaseFinish != null)
        {
            OnItemMarketPurchaseFinish(id);
        }
    }

    /// <summary>
    /// Restore-transaction start, failure and finish all call handlers without arguments; the msg
    /// describing the outcome survives only in the log.
    /// </summary>
    public static void onRestoreTransactionsStart(string msg)
    {
        Logger.Log(TAG, "onRestoreTransactionsStart: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnRestoreTransactionsStart != null)
        {
            OnRestoreTransactionsStart();
        }
    }

    public static void onRestoreTransactionsFailed(string msg)
    {
        Logger.Log(TAG, "onRestoreTransactionsFailed: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnRestoreTransactionsFailed != null)
        {
            OnRestoreTransactionsFailed();
        }
    }

    public static void onRestoreTransactionsFinished(string msg)
    {
        Logger.Log(TAG, "onRestoreTransactionsFinished: " + msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnRestoreTransactionsFinished != null)
        {
            OnRestoreTransactionsFinished();
        }
    }

    /// <summary>
    /// Handlers learn only that an error happened; the error description is kept in the log.
    /// </summary>
    public static void onUnexpectedStoreError(string msg)
    {
        Logger.Log(TAG, "onUnexpectedStoreError: " + msg, ManagerBilling.DEFAULT_LOG_COLOR,Logger.CHANNELS.BILLING);
        if (OnUnexpectedStoreError != null)
        {
            OnUnexpectedStoreError();
        }
    }

    /// <summary>
    /// Takes no input and, like onRestorePurchaseFailed, logs through the two-argument Logger.Log
    /// overload, so these lines carry no billing colour or channel.
    /// </summary>
    public static void onRestorePurchaseSuccess() 
    {
        Logger.Log(TAG, "onRestorePurchaseSuccess ");
        if (OnRestorePurchaseSuccess != null) 
        {
            OnRestorePurchaseSuccess();
        }
    }

    public static void onRestorePurchaseFailed() 
    {
        Logger.Log(TAG, "onRestorePurchaseFailed ");
        if (OnRestorePurchaseFailed != null) 
        {
            OnRestorePurchaseFailed();
        }
    }

    /// <summary>
    /// msg is logged, but handlers are called with no arguments.
    /// </summary>
    public static void onRemoveAdsPurchased(string msg)
    {
        Logger.Log(TAG, "OnRemoveAdsPurchased: "+ msg, ManagerBilling.DEFAULT_LOG_COLOR, Logger.CHANNELS.BILLING);
        if (OnRemoveAdsPurchased != null)
        {
            OnRemoveAdsPurchased();
        }
    }
}
