/*
 * Partner and distribution platform kinds, with None as 0; Unknown sits in the middle of the list,
 * not at either end.
 */
using UnityEngine;

public enum PartnerKind {
	None,
	Cheats,
	Dalderio,
	Inbox,
	Facebook,
    Soomla,
	Ok,
	Vk,
    Kongregate,
    Moimir,
    Samsung,
	Nopay,
	Fog,
	NotDoppler,
	DalderioStandalone,
	SoditaMobile,
	WildTangent,
	OkAndroid,
	Unknown,
	UC,
	NetDragon,
	WeChat,
	PlaystoreAndroid,
	Amazon,
	Draugiem,
	AppStoreiOS,
	MiniJ,
	ToomkyGames,
	GooglePlus,
	WindowsPhone,
	Xiaomi,
}
