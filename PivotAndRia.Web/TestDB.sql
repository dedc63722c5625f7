-- The TestDB schema: the Orders table behind the model's Orders set, keyed by all four columns.
CREATE TABLE IF NOT EXISTS "Orders" (
    "Price" float8 NOT NULL,
    "Product" varchar(50) NOT NULL,
    "Country" varchar(50) NOT NULL,
    "Quantity" int8 NOT NULL,
    PRIMARY KEY ("Price", "Product", "Country", "Quantity")
);
