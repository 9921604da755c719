using UnityEngine;

/// <summary>
/// Random indices 0..count-1 dealt like a shuffled deck: no index comes again until every other one
/// has come. Unless allowImmediateRepeat, a new deck never starts with the index the old one ended
/// with, so the same index never comes twice in a row.
/// </summary>
public class UniqueRandomSequence {
	int[] deck;
	int position;
	int lastValue = -1;
	bool allowImmediateRepeat;

	public UniqueRandomSequence(int count, bool allowImmediateRepeat) {
		deck = new int[count];
		for (int i = 0; i < count; i++) {
			deck[i] = i;
		}
		// The first read shuffles.
		position = count;
		this.allowImmediateRepeat = allowImmediateRepeat;
	}

	public int nextValue {
		get {
			if (position >= deck.Length) {
				Shuffle();
			}
			lastValue = deck[position++];
			return lastValue;
		}
	}

	void Shuffle() {
		for (int i = deck.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			int swap = deck[i];
			deck[i] = deck[j];
			deck[j] = swap;
		}
		if (!allowImmediateRepeat && deck.Length > 1 && deck[0] == lastValue) {
			deck[0] = deck[1];
			deck[1] = lastValue;
		}
		position = 0;
	}
}
