// The event data that carries one text value: ValueEventArgs2 of string under the name the
// windows use.
global using ValueEventArgs = ValueEventArgs2<string>;
