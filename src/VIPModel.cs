/*
 * A serializable row of VIP tier data: an id plus the counts, limits and prices for that tier.
 */
using System;

[Serializable]
public struct VIPModel
{
	public int id ;
	public int diamond;
	public int sp;
	/// <summary>
	/// Prices such as sp_money, coin_money and reset_money are strings rather than ints, so parse
	/// them before any arithmetic.
	/// </summary>
	public string sp_money;
	public int coin;
	public string coin_money;
	public int chest ;
	public int sk_points ;
	public int sk_limit ;
	public int sweeping ;
	public int buysweeping ;
	public int continuous ;
	public int scroll ;
	public int reset ;
	public string reset_money ;
	public int tower ;
	public string skill_d ;
	public int worship ;
	public string worship_money ;
	public int rent_out ;
	public string shop; 
	public string shop_senior;            
	public string shop_quartermaster;  
    public string privilegDetailLanguageID;
}
