/*
 * Fixed product and price tables for ten levels, three items each, from which GameManager copies
 * one row per level. Each name is 'Label_suffix', and only the label is shown in the checklist.
 */
using UnityEngine;

public class ProductNames : MonoBehaviour {
	public string[,] product_names = new string[,] {{"Mangoes_fruit","Chocalate Cookies_Cookies","Black Honey_honey"},
													{"Pastry Flour_flour","Brown Sugar_sugar","White Eggs_eggs"},  
													{"Chicken_meat","Cheddar Cheese_cheese","Black Pepper_spices"},
													{"LowFat Milk_milk","Banana_fruit","Black Honey_honey"},
													{"LowFat Milk_milk","Coffee_coffee","Brown Sugar_sugar"},
													{"Olive Oil_oil","Brown Sugar_sugar","White Eggs_eggs"},
													{"Potatoes_vegetable","Chicken_meat","Barbecue Sauce_sauces"},
													{"Elbow Pasta_pasta","Beef_meat","Carrots_vegetable"},
													{"Potatoes_vegetable","Sunflower Oil_oil","Black Pepper_spices"},
													{"Elbow Pasta_pasta","Beef_meat","Black Pepper_spices" }};

	/// <summary>
	/// Prices align with product_names by row and column; for example, level 2 gives 10, 12 and 20.
	/// </summary>
	public int[,] product_prices = new int[,] {{25,30,22},
												{29,45,33},  
												{10,12,20},
												{25,28,13},
												{13,57,32},
												{17,22,18},
												{29,45,33},  
												{10,12,20},
												{25,28,13},
												{13,57,32}};

	/// <summary>
	/// Copies row val into a new array; val must be 0 to 9, or the array access throws.
	/// levelProductPrice works the same way.
	/// </summary>
	public string[] levelProduct (int val){ // levelProductName
		string[] products_names = new string[3];
		for(int k = 0;k < 3;k++){
			products_names[k] = product_names[val,k];
		}
		return products_names;
	}

	public int[] levelProductPrice (int val){
		int[] products_prices = new int[3];
		for(int k = 0;k < 3;k++){
			products_prices[k] = product_prices[val,k];
		}
		return products_prices;
	}
}
