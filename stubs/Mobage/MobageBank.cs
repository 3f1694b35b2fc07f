// Stand-in for the Mobage SDK (billing and platform screens): the bank (debit transactions,
// inventory, balance), the bank and document screens, the balance button. Billing answers unpaid:
// the user cancels every purchase and the balance is 0, unless a test's own call sets
// MobageBankDebit.Paid (and Mobage.Bank.Account.Balance). No screen is drawn; a screen opened is
// closed on the next frame, when the answers come back.
using System;
using System.Collections.Generic;
using UnityEngine;

public struct MobageItemData
{
	public string id;
	public string name;
	public int price;
	public string description;
}

public class MobageBillingItem
{
	public int quantity;
	public MobageItemData item;
}

public class MobageTransaction
{
	public string id;
	public string state;
	public List<MobageBillingItem> items;
	public string comment;
}

public static class MobageBankDebit
{
	static readonly Dictionary<string, MobageTransaction> transactions = new Dictionary<string, MobageTransaction>();
	static int nextId = 1;

	/// <summary>Whether the user pays for what is put before them (false: every purchase is
	/// cancelled). Only a test sets it.</summary>
	public static bool Paid { get; set; }

	static MobageTransaction Find(string transactionId, Action<MobageError> onError)
	{
		MobageTransaction transaction;
		if (transactionId != null && transactions.TryGetValue(transactionId, out transaction)) return transaction;
		MobageDispatcher.Later(() => onError(new MobageError(404, "no such transaction: " + transactionId)));
		return null;
	}

	public static void createTransaction(List<MobageBillingItem> items, string comment, Action<MobageTransaction> onSuccess, Action<MobageError> onError, Action onCancel)
	{
		if (!Paid)
		{
			MobageDispatcher.Later(() => onCancel());
			return;
		}
		var transaction = new MobageTransaction { id = "tr" + nextId++, state = "new", items = items, comment = comment };
		transactions[transaction.id] = transaction;
		MobageDispatcher.Later(() => onSuccess(transaction));
	}

	/// <summary>A transaction the game server created, put before the user.</summary>
	public static void continueTransaction(string transactionId, Action<MobageTransaction> onSuccess, Action<MobageError> onError, Action onCancel)
	{
		if (string.IsNullOrEmpty(transactionId))
		{
			MobageDispatcher.Later(() => onError(new MobageError(400, "no transaction id")));
			return;
		}
		if (!Paid)
		{
			MobageDispatcher.Later(() => onCancel());
			return;
		}
		MobageTransaction transaction;
		if (!transactions.TryGetValue(transactionId, out transaction))
			transactions[transactionId] = transaction = new MobageTransaction { id = transactionId, items = new List<MobageBillingItem>() };
		transaction.state = "authorized";
		MobageDispatcher.Later(() => onSuccess(transaction));
	}

	public static void openTransaction(string transactionId, Action<MobageTransaction> onSuccess, Action<MobageError> onError)
	{
		MobageTransaction transaction = Find(transactionId, onError);
		if (transaction == null) return;
		transaction.state = "open";
		MobageDispatcher.Later(() => onSuccess(transaction));
	}

	public static void closeTransaction(string transactionId, Action<MobageTransaction> onSuccess, Action<MobageError> onError)
	{
		MobageTransaction transaction = Find(transactionId, onError);
		if (transaction == null) return;
		if (transaction.state != "open")
		{
			MobageDispatcher.Later(() => onError(new MobageError(409, "transaction not open: " + transactionId)));
			return;
		}
		transaction.state = "closed";
		MobageDispatcher.Later(() => onSuccess(transaction));
	}
}

public static class MobageBankInventory
{
	/// <summary>Items registered for sale (none unless a test adds them).</summary>
	public static readonly Dictionary<string, MobageItemData> Items = new Dictionary<string, MobageItemData>();

	public static void getItem(string itemId, Action<MobageItemData> onSuccess, Action<MobageError> onError)
	{
		MobageItemData item;
		if (itemId != null && Items.TryGetValue(itemId, out item)) MobageDispatcher.Later(() => onSuccess(item));
		else MobageDispatcher.Later(() => onError(new MobageError(404, "no such item: " + itemId)));
	}
}

namespace Mobage.Bank
{
	public static class Account
	{
		/// <summary>The user's coin balance (0 unless a test sets it).</summary>
		public static int Balance { get; set; }

		public static void GetBalance(Action<int> onSuccess, Action<MobageError> onError)
		{
			MobageDispatcher.Later(() => onSuccess(Balance));
		}
	}
}

public static class MobageService
{
	/// <summary>The bank screen: shown nowhere, dismissed at once.</summary>
	public static void showBankUI(Action onDismiss)
	{
		Debug.Log("MobageService.showBankUI");
		MobageDispatcher.Later(() => onDismiss());
	}
}

public static class MobageJPService
{
	/// <summary>The documents opened (legal notices), by id.</summary>
	public static readonly List<int> OpenedDocuments = new List<int>();

	/// <summary>A platform document: shown nowhere, closed at once.</summary>
	public static void openDocument(int documentId, Action onClose)
	{
		OpenedDocuments.Add(documentId);
		Debug.Log("MobageJPService.openDocument " + documentId);
		MobageDispatcher.Later(() => onClose());
	}
}

public static class MobageBalanceButton
{
	public static bool BalanceButtonStatus { get; private set; }
	public static Rect Frame { get; private set; }

	public static void initWithFrame(Rect frame)
	{
		Frame = frame;
		BalanceButtonStatus = true;
	}

	public static void DismissWithFrame()
	{
		BalanceButtonStatus = false;
	}
}
