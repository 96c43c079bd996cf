using System.Collections.Generic;

/// <summary>
/// The pet's four stats from its sub-stats, and its liked and disliked food by type.
/// </summary>
public static class PetMath
{
    public static float Healt(PetClass pet)
    {
        return (pet.petHealt_ache + pet.petClean_wash + pet.petClean_popo) / 3f;
    }

    public static float Hunger(PetClass pet)
    {
        return (pet.petHunger_water + pet.petHunger_meat + pet.petHunger_fish + pet.petHunger_vegan + pet.petHunger_fruit + pet.petHunger_sweet) / 6f;
    }

    public static float Happy(PetClass pet)
    {
        return (pet.petHappy_activegame + pet.petHappy_braingame + pet.petHappy_sweet) / 3f;
    }

    public static float Beaty(PetClass pet)
    {
        return (pet.petBeaty_wash + pet.petBeaty_food) / 2f;
    }

    // Predators (fox, kitten, husky) like meat and fish; the others like vegies and fruit.
    static bool Predator(PetClass pet)
    {
        return pet.petType == (int)PetType.fox || pet.petType == (int)PetType.kitten || pet.petType == (int)PetType.husky;
    }

    public static List<ItemSubType> BestFood(PetClass pet)
    {
        if (Predator(pet))
        {
            return new List<ItemSubType> { ItemSubType.meat, ItemSubType.fish };
        }
        return new List<ItemSubType> { ItemSubType.vegies, ItemSubType.fruit };
    }

    public static List<ItemSubType> BadFood(PetClass pet)
    {
        if (Predator(pet))
        {
            return new List<ItemSubType> { ItemSubType.vegies };
        }
        return new List<ItemSubType> { ItemSubType.meat };
    }
}
